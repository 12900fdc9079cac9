using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract
{
    /// <summary>
    /// This class represents an receipt containing infos about an cancelable part, which is how most
    /// registration-receipts work ( All registrations except "No-Sale" can be cancelled by the customer )
    /// </summary>
    public abstract class ACancelableRegistrationReceiptVM : RegistrationReceiptVM, IConvertableViewModel<CancelableReceipt>
    {
        #region Constructors
        /// <summary>
        /// Constructor for base. There is no special case here, as it was already developed in AReceiptVM.
        /// </summary>
        protected ACancelableRegistrationReceiptVM(CancelableReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            // This runs before any subclass constructor sets its caption, so the suffix is added
            // to the caption as it stands at this point.
            SetValues(pDTO);
        }
        #endregion

        #region Properties
        public CancelableReceipt Model { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Shortcut for initializing the ViewModel with given receipt model.
        /// </summary>
        /// <param name="pModel">The data transfer object / model as creation base for the CancelableRegistrationReceiptVM.</param>
        public void SetValues(CancelableReceipt pModel)
        {
            // A null model is replaced by an empty DirectRegistrationReceipt, but only at this
            // level; base levels keep what they were given.
            if (pModel == null)
                pModel = new DirectRegistrationReceipt();
            Model = pModel;
            // The suffix is added each time this overload runs, so calling it again on a cancelled
            // model adds it again.
            if (Model.Canceled)
            {
                AddToReceiptCaption(" storniert");
            }
        }
        /// <summary>
        /// (Interface-)Method to again return a generic data-transfer-object for the view-layer.
        /// </summary>
        /// <returns>The ARegistrationReceipt as an instance of an implementation of CancelableReceipt</returns>
        public CancelableReceipt ToDataTransferObject()
        {
            // If Model is still null, a new empty DirectRegistrationReceipt is stored and
            // returned, so the result is never null.
            if (Model == null)
                Model = new DirectRegistrationReceipt();
            return Model;
        }
        #endregion

    }
}
