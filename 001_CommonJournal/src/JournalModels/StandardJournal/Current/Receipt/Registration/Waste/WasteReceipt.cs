/*
 * Positions-only receipt type without payment or taxes. It adds no members and is ignored by the
 * department and PLU converters, which read taxable receipts only.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Waste
{
    public class WasteReceipt : RegistrationReceiptWithPositions
    {
    }
}
