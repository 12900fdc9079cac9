/*
 * Receipt type derived from the pay-in/pay-out receipt that adds nothing, so it shares that
 * receipt's positions and payment without taxes.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PaymentTypeTransfer
{
    public class PaymentTypeTransferReceipt : PayinPayoutReceipt
    {
    }
}
