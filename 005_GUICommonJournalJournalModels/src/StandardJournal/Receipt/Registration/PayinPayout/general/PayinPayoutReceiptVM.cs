/*
 * Base view model shared by pay-in and payout receipts. It keeps the receipt in Model, hands it to
 * the payable registration base, and sets a generic caption that derived constructors replace
 * afterwards.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PayinPayout.general
{
    public class PayinPayoutReceiptVM : APayableRegistrationReceiptVM, IConvertableViewModel<PayinPayoutReceipt>
    {
        public PayinPayoutReceiptVM(PayinPayoutReceipt pModel, StandardJournalVM pOwner) : base(pModel,pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Ein / -Auszahlung", false);
        }

        public PayinPayoutReceipt Model { get; set; }

        /// <summary>
        /// Non-virtual: derived classes hide it with typed versions that chain back here.
        /// </summary>
        public void SetValues(PayinPayoutReceipt pModel)
        {
            Model = pModel;
        }

        public PayinPayoutReceipt ToDataTransferObject()
        {
            return Model;
        }
    }
}
