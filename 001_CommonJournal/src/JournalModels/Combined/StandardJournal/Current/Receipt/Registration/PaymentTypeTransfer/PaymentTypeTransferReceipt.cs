using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PaymentTypeTransfer
{
    /// <summary>
    /// This class represents a Payin/Payout. Payin or Payout is a different
    /// "DirectPayment" - so it is not a payment for items or services - it
    /// is simply "opening/closing of the drawer" but in addition it is traceable
    /// represented by a receipt.
    /// </summary>
    public class PaymentTypeTransferReceipt : PayinPayoutReceipt
    {
        /// <summary>
        /// Adds no members of its own; it behaves like a payin/payout receipt and differs from one
        /// only by its type.
        /// </summary>
        public PaymentTypeTransferReceipt()
        {
        }
    }
}
