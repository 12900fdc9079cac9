/*
 * Declares a receipt type with no data of its own beyond AReceipt; its constructor sets no
 * ReceiptMainType.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special
{
    public class CookingMessageReceipt : AReceipt
    {
        public CookingMessageReceipt()
        {
        }
    }
}
