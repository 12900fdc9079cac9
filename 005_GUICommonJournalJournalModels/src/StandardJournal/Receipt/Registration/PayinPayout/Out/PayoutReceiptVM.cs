/*
 * View models for payout receipts, built like the pay-in ones. PayoutReceiptVM wraps a
 * PayoutReceipt, and PickupReceiptVM extends it for a PickupReceipt. Each constructor sets its
 * caption after the base constructor, so the most derived text wins.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PayinPayout.general;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PayinPayout.Out
{
    public class PayoutReceiptVM : PayinPayoutReceiptVM, IConvertableViewModel<PayoutReceipt>
    {
        public PayoutReceiptVM(PayoutReceipt pDTO, StandardJournalVM pOwner)
                    : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Auszahlung", false);
        }

        public new PayoutReceipt Model { get; set; }

        public new void SetValues(PayoutReceipt pModel)
        {
            Model = pModel;
            // Model was assigned on the line above, so this passes the same receipt to the base as
            // pModel would.
            base.SetValues(Model);
        }

        public new PayoutReceipt ToDataTransferObject()
        {
            return Model;
        }
    }

    public class PickupReceiptVM : PayoutReceiptVM, IConvertableViewModel<PickupReceipt>
    {
        public PickupReceiptVM(PickupReceipt pDTO, StandardJournalVM pOwner)
            : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Wechselgeld-Entnahme", false);
        }

        public new PickupReceipt Model { get; set; }

        public new void SetValues(PickupReceipt pModel)
        {
            Model = pModel;
            base.SetValues(pModel);
        }

        /// <summary>
        /// Hides rather than overrides the base method, so the version that runs depends on the
        /// static type the caller holds; all of them return the same receipt object.
        /// </summary>
        public new PickupReceipt ToDataTransferObject()
        {
            return Model;
        }
    }

}
