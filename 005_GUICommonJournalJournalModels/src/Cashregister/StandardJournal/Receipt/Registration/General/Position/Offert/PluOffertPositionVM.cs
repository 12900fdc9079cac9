/*
 * Shows a PLU offer record as a receipt position. The constructor passes the record up to
 * AOffertPositionVM and stores it through SetValues. CookingMessages builds its list view model
 * lazily from the stored record's cooking messages and raises a change notification when replaced.
 * ToDataTransferObject returns the stored record.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.CookingMessage;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Offert
{
    public class PluOffertPositionVM : AOffertPositionVM, IConvertableViewModel<PluOffertPosition>
    {
        #region CookingMessages
        /// <summary>
        /// 
        /// </summary>
        private CookingMessagePositionListVM mCookingMessages;

        /// <summary>
        /// 
        /// </summary>
        public CookingMessagePositionListVM CookingMessages
        {
            // The first read creates the list from Model.CookingMessages, so Model must be
            // non-null by then.
            get
            {
                // Once built, the list is kept; a later SetValues with another record does not
                // rebuild it.
                if (mCookingMessages == null)
                    mCookingMessages = new CookingMessagePositionListVM(Model.CookingMessages);
                return mCookingMessages;
            }
            set
            {
                // A replaced list is not written back to Model's cooking messages.
                mCookingMessages = value;
                ThrowPropertyChangedEvent("CookingMessages");
            }
        }
        #endregion

        public PluOffertPositionVM(PluOffertPosition pModel, ReceiptPositionListVM pOwner) : base(pModel, pOwner)
        {
            // Model is set here, after the base constructor, so the lazy CookingMessages getter
            // can read it.
            SetValues(pModel);
        }

        /// <summary>
        /// 
        /// </summary>
        public PluOffertPosition Model { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(PluOffertPosition pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public PluOffertPosition ToDataTransferObject()
        {
            return Model;
        }
    }
}
