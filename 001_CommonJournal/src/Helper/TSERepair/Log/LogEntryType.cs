/*
 * Kinds of log entry; Info is value 0 and the default.
 */
namespace Common_Journal.Helper.TSERepair.Log
{
    public enum LogEntryType
    {
        Info,
        Warning,
        Error,
        Positive,
        InfoHeader
    }
}
