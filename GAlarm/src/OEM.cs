/*
 * Marks whether this is a vendor build; it is false here.
 */
using Microsoft.WindowsCE.Forms;


namespace GAlarm
{
    public static class OEM
    {
        public const bool IsOEM = false;
    }
}
