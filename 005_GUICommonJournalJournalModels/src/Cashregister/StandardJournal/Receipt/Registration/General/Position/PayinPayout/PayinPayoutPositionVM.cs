/*
 * View model for a pay-in or pay-out position on a receipt: it passes the model to the amount
 * position base, keeps it in Model, and returns that same instance from ToDataTransferObject with
 * no copying or null handling.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract.Amount;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.PayinPayout
{
    public class PayinPayoutPositionVM : RegistrationReceiptAmountPositionVM, IConvertableViewModel<PayinPayoutPosition>
    {
        public PayinPayoutPositionVM(PayinPayoutPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public PayinPayoutPosition Model { get; set; }

        public void SetValues(PayinPayoutPosition pModel)
        {
            // A null model is stored unchanged.
            Model = pModel;
        }

        public PayinPayoutPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
