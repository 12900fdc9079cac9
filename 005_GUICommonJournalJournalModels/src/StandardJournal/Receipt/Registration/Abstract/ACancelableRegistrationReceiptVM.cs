using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract
{
    /// <summary>
    /// Aehnlich dem Registrierbon, unterscheidet sich aber von diesem dadurch, dass stornierbar sein kann.
    /// </summary>
    public abstract class ACancelableRegistrationReceiptVM : RegistrationReceiptVM, IConvertableViewModel<CancelableReceipt>
    {
        protected ACancelableRegistrationReceiptVM(CancelableReceipt pDTO, StandardJournalVM pOwner)
            : base(pDTO, pOwner)
        {
            // Runs after RegistrationReceiptVM has set the caption, so " storniert" is appended to
            // it. For example, "Allgemeiner Registrierbon" becomes "Allgemeiner Registrierbon
            // storniert".
            SetValues(pDTO);
        }

        #region IConvertableVeiwModel<CancelableReceipt>

        /// <summary>
        /// the Model
        /// </summary>
        public CancelableReceipt Model
        {
            get;
            set;
        }

        /// <summary>
        /// setzt alle Werte im Model
        /// </summary>
        /// <param name="pModel">das model</param>
        public void SetValues(CancelableReceipt pModel)
        {
            if (pModel == null)
            {
                // A null model is replaced with an empty DirectRegistrationReceipt. The base
                // constructors have already rejected null, so this only matters for later calls.
                pModel = new DirectRegistrationReceipt();
            }
            Model = pModel;
            if (Model.Canceled)
            {
                // Each call with a cancelled model appends the suffix again.
                AddToReceiptCaption(" storniert");
            }
        }

        /// <summary>
        /// liefert den dto
        /// </summary>
        /// <returns>das dto</returns>
        public CancelableReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                // This property never returns null; an empty DirectRegistrationReceipt is created
                // and kept.
                Model = new DirectRegistrationReceipt();
            }
            return Model;
        }

        #endregion



    }
}
