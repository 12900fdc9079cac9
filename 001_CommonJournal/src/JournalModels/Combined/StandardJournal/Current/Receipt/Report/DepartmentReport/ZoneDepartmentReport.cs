/*
 * Department report variant that adds nothing to DepartmentReport.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport
{
    public class ZoneDepartmentReport : DepartmentReport
    {
    }
}
