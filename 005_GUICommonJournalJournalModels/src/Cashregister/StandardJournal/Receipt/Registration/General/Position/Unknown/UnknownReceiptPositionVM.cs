/*
 * Fallback view model for a receipt position that has no more specific view model. It adds nothing
 * to its base.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Unknown
{
    public class UnknownReceiptPositionVM : RegistrationReceiptPositionVM
    {
        /// <summary>
        /// Passes the model and owning list straight to the base constructor and sets nothing of
        /// its own.
        /// </summary>
        public UnknownReceiptPositionVM(ARegistrationReceiptPosition pModel, ReceiptPositionListVM pOwner)
            : base(pModel, pOwner)
        {

        }
    }
}
