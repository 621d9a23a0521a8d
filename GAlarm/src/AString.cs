/*
 * Declares the parameterless callback signature raised when a sub-page changes.
 */
namespace GAlarm
{
    public delegate void SubPageChangedHandler();
}
