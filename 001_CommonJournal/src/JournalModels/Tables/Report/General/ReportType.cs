/*
 * Report kinds numbered from zero: Financial is 0 and the default, Unknown is 1 and DayReport is
 * 17.
 */
namespace Common_Journal.JournalModels.Tables.Report.General
{
    public enum ReportType
    {
        Financial, Unknown, Plu, Time, OpenTable, Custom, DepartmentGroups, GroupsPerClerk, ElectronicJournal, Drawer, Department, AllClerk, SingleClerk, ClerkSelfInvoice, StockReport, UrgentPlu, PluMaintanance, DayReport
    }
}
