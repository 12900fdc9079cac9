/*
 * X is 0 and the default, Z is 1 and Unknown is 2.
 */
namespace Common_Journal.JournalModels.Tables.Report.General
{
    public enum ReportMode
    {
        X, Z, Unknown
    }
}
