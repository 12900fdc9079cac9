/*
 * Carries the receipts left after filtering together with the filter settings passed back
 * alongside them.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public class JournalFilterResultDTO
    {
        public ReceiptList FilteredReceipts { get; set; }
        public JournalFilterSettingsDTO FilterSettings { get; set; }
    }
}
