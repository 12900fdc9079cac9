/*
 * Receipt with positions for a ticket, which adds the table ID. It has the same shape as
 * OrderReceipt but is a separate type, so the two can be told apart.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Ticket
{
    public class TicketReceipt : RegistrationReceiptWithPositions
    {
        public long TableID { get; set; }
    }
}
