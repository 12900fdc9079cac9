/*
 * A general registration receipt view model. It keeps its own ARegistrationReceipt Model, which
 * hides the base Model, and the constructor fills both from the same object.
 */
using System.Windows.Media;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration
{
    /// <summary>
    /// Allgemeiner Registrierbon
    /// </summary>
    public abstract class RegistrationReceiptVM : AReceiptVM, IConvertableViewModel<ARegistrationReceipt>
    {
        #region IConvertableViewModel<ARegistrationReceipt>

        /// <summary>
        /// das Model
        /// </summary>
        public ARegistrationReceipt Model
        {
            get;
            set;
        }


        /// <summary>
        /// setzt alle werte im model
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(ARegistrationReceipt pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// liefert den wert
        /// </summary>
        /// <returns></returns>
        public ARegistrationReceipt ToDataTransferObject()
        {
            return Model;
        }

        #endregion

        /// <summary>
        /// The base constructor stores pDTO as the base Model first. SetValues then stores it again
        /// under this class's Model.
        /// </summary>
        protected RegistrationReceiptVM(ARegistrationReceipt pDTO, StandardJournalVM pOwner)
            : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            // The caption becomes "Allgemeiner Registrierbon", prefixed by "Kopie ", "Training "
            // or "Void " according to the header flags.
            SetReceiptCaption("Allgemeiner Registrierbon");
            // Replaces the base class's default white brush.
            Color = new SolidColorBrush(Colors.MediumBlue);
        }


    }
}
