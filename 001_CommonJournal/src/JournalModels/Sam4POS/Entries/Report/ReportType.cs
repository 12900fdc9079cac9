/*
 * Report kinds numbered from zero; the default is Financial, not Unknown.
 */
namespace Common_Journal.JournalModels.Sam4POS.Entries.Report
{
    public enum ReportType
    {
        Financial, Unknown, PluReport, GroupReport, PeriodReport, EmployeeReport, OpenTableReport
    }
}
