/*
 * Marks whether this is a vendor build; it is false here.
 */
using Microsoft.WindowsCE.Forms;

using Microsoft.WindowsMobile.Status;

namespace GAlarm
{
    public static class OEM
    {
        public const bool IsOEM = false;
    }
}
