/*
 * Payable receipt type with positions and payment but, unlike TaxableReceipt, no tax list. It adds
 * no members, so ToString prints positions, total and payment only.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout
{
    public class PayinPayoutReceipt : PayableReceipt
    {
    }
}
