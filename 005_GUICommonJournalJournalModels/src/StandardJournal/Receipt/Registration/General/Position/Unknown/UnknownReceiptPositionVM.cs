/*
 * Adds no members of its own: forwards its ARegistrationReceiptPosition model and owning list
 * unchanged to the RegistrationReceiptPositionVM base constructor.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Unknown
{
    public class UnknownReceiptPositionVM : RegistrationReceiptPositionVM
    {
        public UnknownReceiptPositionVM(ARegistrationReceiptPosition pModel, ReceiptPositionListVM pOwner)
            : base(pModel, pOwner)
        {
        }
    }
}
