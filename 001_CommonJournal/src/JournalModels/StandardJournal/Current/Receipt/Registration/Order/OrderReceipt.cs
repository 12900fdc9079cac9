/*
 * Receipt with positions for an order, which adds the ID of the table it belongs to.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Order
{
    public class OrderReceipt : RegistrationReceiptWithPositions
    {
        public long TableID { get; set; }
    }
}
