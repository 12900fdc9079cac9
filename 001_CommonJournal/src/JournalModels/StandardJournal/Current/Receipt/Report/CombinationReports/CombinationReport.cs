/*
 * Report type that adds nothing to AReport and is told apart by type.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.CombinationReports
{
    public class CombinationReport : AReport
    {
    }
}
