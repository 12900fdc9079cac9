/*
 * View models for pay-in receipts. Each constructor runs its base constructors first, then stores
 * the same receipt in its own hiding Model property and sets its caption last, so the most derived
 * caption is the one shown. LoanReceiptVM adds one more level on top of PayinReceiptVM in the same
 * way.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PayinPayout.general;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PayinPayout.In
{
    public class PayinReceiptVM : PayinPayoutReceiptVM, IConvertableViewModel<PayinReceipt>
    {
        public PayinReceiptVM(PayinReceipt pDTO, StandardJournalVM pOwner)
                    : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Einzahlung", false);
        }

        /// <summary>
        /// Hides the base Model. SetValues assigns this property and, through base.SetValues, the
        /// base copy to the same receipt, so either reference sees one object.
        /// </summary>
        public new PayinReceipt Model { get; set; }

        public new void SetValues(PayinReceipt pModel)
        {
            Model = pModel;
            base.SetValues(pModel);
        }

        public new PayinReceipt ToDataTransferObject()
        {
            return Model;
        }
    }

    public class LoanReceiptVM : PayinReceiptVM, IConvertableViewModel<LoanReceipt>
    {
        public LoanReceiptVM(LoanReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Wechselgeld-Einlage", false);
        }

        public new LoanReceipt Model { get; set; }

        public new void SetValues(LoanReceipt pModel)
        {
            Model = pModel;
            base.SetValues(pModel);
        }

        public new LoanReceipt ToDataTransferObject()
        {
            return Model;
        }
    }
}
