/*
 * Pairs a ReceiptList of filtered receipts with the JournalFilterSettingsDTO they go with; both
 * properties start null.
 */
using Common_Journal . JournalModels . Combined . StandardJournal . Current . Receipt . General;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . JournalFilter
{
    public class JournalFilterResultDTO
    {
        public ReceiptList FilteredReceipts
        {
            get;
            set;
        }
        public JournalFilterSettingsDTO FilterSettings
        {
            get;
            set;
        }
    }
}
