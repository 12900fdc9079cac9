/*
 * Offert position view model for a PluOffertPosition that keeps the typed model and exposes its
 * cooking messages as a lazily built list view model. The list is created on its first read from
 * the model's CookingMessages, reached by casting Model to PluPosition, and it is kept until it is
 * replaced through the setter.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.CookingMessage;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Offert
{
    public class PluOffertPositionVM : AOffertPositionVM, IConvertableViewModel<PluOffertPosition>
    {
        private CookingMessagePositionListVM mCookingMessages;

        public CookingMessagePositionListVM CookingMessages
        {
            get
            {
                if (mCookingMessages == null)
                {
                    // Needs Model to be set, which the constructor does through SetValues; unlike
                    // the standard PLU position, this list is not hidden when it is empty.
                    mCookingMessages = new CookingMessagePositionListVM(
                        ((PluPosition) Model).CookingMessages);
                }
                return mCookingMessages;
            }
            set
            {
                // Only a replaced list raises a change notice; the lazy build in the getter does
                // not.
                mCookingMessages = value;
                ThrowPropertyChangedEvent("CookingMessages");
            }
        }

        public PluOffertPositionVM(PluOffertPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public PluOffertPosition Model { get; set; }

        public void SetValues(PluOffertPosition pModel)
        {
            Model = pModel;
        }

        public PluOffertPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
