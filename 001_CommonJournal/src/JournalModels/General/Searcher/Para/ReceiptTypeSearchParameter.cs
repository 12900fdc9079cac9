/*
 * Narrows a receipt search to a single ReceiptMainType value.
 */
using Common_Journal.JournalModels.General.ReceiptTypeEnum;

namespace Common_Journal.JournalModels.General.Searcher.Para
{
    public class ReceiptTypeSearchParameter
    {
        public ReceiptMainType ReceiptMainType { get; set; }
    }
}
