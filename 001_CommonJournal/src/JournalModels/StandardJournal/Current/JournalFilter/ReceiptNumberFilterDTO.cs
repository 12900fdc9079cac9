/*
 * Filter settings for a receipt number range, from ReceiptNumberFrom to ReceiptNumberTo; both
 * default to 0.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    public class ReceiptNumberFilterDTO : AFilterDTO
    {
        // Receipt/Id................................................................................................
        public long ReceiptNumberFrom { get; set; }
        public long ReceiptNumberTo { get; set; }
    }
}
