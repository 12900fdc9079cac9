/*
 * View model for a receipt cancel position that is given a fixed caption rather than text from the
 * model, and returns the wrapped model unchanged when converted back.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Cancel.Receipt
{
    public class ReceiptCancelPositionVM : ACancelPositionVM, IConvertableViewModel<RegistrationReceiptCancelPosition>
    {
        public ReceiptCancelPositionVM(RegistrationReceiptCancelPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            // Set before SetValues; SetValues only stores Model, so it does not overwrite this
            // caption.
            PositionText = "Bonstorno";
            SetValues(pModel);
        }

        public RegistrationReceiptCancelPosition Model { get; set; }

        /// <summary>
        /// There is no null check: a null model is stored as is and later returned by
        /// ToDataTransferObject.
        /// </summary>
        public void SetValues(RegistrationReceiptCancelPosition pModel)
        {
            Model = pModel;
        }

        public RegistrationReceiptCancelPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
