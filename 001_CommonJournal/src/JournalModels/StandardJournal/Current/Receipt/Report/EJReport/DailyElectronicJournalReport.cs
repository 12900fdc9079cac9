/*
 * Electronic journal report type for the daily journal, adding nothing to its base.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.EJReport
{
    public class DailyElectronicJournalReport : AElectronicJournalReport
    {
    }
}
