/*
 * Wraps a report-data security element for display: the constructor hands the model to the shared
 * Insika security-element base, and then SetValues stores it, falling back to an empty model when
 * none is given. The four container properties build their view models from the matching parts of
 * Model on first read and keep them in backing fields, so later reads reuse the same instance.
 * Their setters replace the cached instance and raise a change notification. ToDataTransferObject
 * returns the held model unchanged.
 */
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Signature;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData
{
    /// <summary>
    /// ViewModel for the InsikaReportData (SecurityElement for NULL Bill)
    /// </summary>
    public class InsikaReportDataVM : General.AInsikaSecurityElementVM, IConvertableViewModel<Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData>
    {
        #region Constructor
        /// <summary>
        /// Assigns the given Model and Signature to the .NET related ViewModel object
        /// </summary>
        /// <param name="pModel">Corresponding model to this ViewModel, InsikaReportData Object</param>
        public InsikaReportDataVM(Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData pModel) : base(pModel)
        {
            // The base constructor has already run with pModel as passed, so a null argument
            // reaches the base as null and is only replaced by an empty model here.
            SetValues(pModel);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Preperation Of Class-Data
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData pModel)
        {
            // A null model is swapped for one built with no TIM info and no signature, so Model is
            // non-null after this call and the container getters can read its members.
            if (pModel == null) { pModel = new Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData((TIMInformation)null, (InsikaSignature)null); }
            // Cached container view models are not reset here, so calling SetValues again after a
            // container was read leaves that container tied to the previous model.
            Model = pModel;
        }
        #endregion

        #region Properties
        /// <summary>
        /// SequenzeNumberRange (Beginn-Delivery-Note-Time:End-Delivery-Note-Time)
        /// </summary>
        private string mSequenze_number_range;
        /// <summary>
        /// SequenzeNumberRange (Beginn-Delivery-Note-Time:End-Delivery-Note-Time)
        /// </summary>
        public string SequenzeNumberRange { get { return mSequenze_number_range; } set { mSequenze_number_range = value; ThrowPropertyChangedEvent("SequenzeNumberRange"); } }
        /// <summary>
        /// InsikaReportID (Unique-Report-Number)
        /// </summary>
        private long mInsika_report_id;
        /// <summary>
        /// InsikaReportID (Unique-Report-Number)
        /// </summary>
        public long InsikaReportID { get { return mInsika_report_id; } set { mInsika_report_id = value; ThrowPropertyChangedEvent("InsikaReportID"); } }
        /// <summary>
        /// VatContainerList (VAT-Amount)
        /// </summary>
        private GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.VatContainerListVM mVat_container_list;
        /// <summary>
        /// VatContainerList (VAT-Amount)
        /// </summary>
        public GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.VatContainerListVM VatContainerList
        {
            get
            {
                // The list is built only when both Model and its Vats are present; otherwise null
                // is returned and nothing is cached, so a later read tries again. Creating it here
                // raises no change notification.
                if (mVat_container_list == null && Model != null && Model.Vats != null) { mVat_container_list = new General.Container.VatContainerListVM(Model.Vats); }
                return mVat_container_list;
            }
            set
            {
                // Setting null clears the cache, so the next read rebuilds the list from
                // Model.Vats.
                mVat_container_list = value; ThrowPropertyChangedEvent("VatContainerList");
            }
        }
        /// <summary>
        /// ThirdPartyContainer: Optional information
        /// </summary>
        private GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.ThirdPartyContainerVM mThird_party_container;
        /// <summary>
        /// ThirdPartyContainer: Optional information
        /// </summary>
        public GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.ThirdPartyContainerVM ThirdPartyContainer
        {
            get
            {
                // The container is created on first read from Model.ThirdParty, whether or not
                // that part is set, and reused on every later read.
                if (mThird_party_container == null) { mThird_party_container = new GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.ThirdPartyContainerVM(Model.ThirdParty); }
                return mThird_party_container;
            }
            // Assigning null here does not stick, because the next read creates a fresh container
            // from Model.
            set { mThird_party_container = value; ThrowPropertyChangedEvent("ThirdPartyContainer"); }
        }

        /// <summary>
        /// TrainingContainer: Optional information
        /// </summary>
        private GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.TrainingContainerVM mTraining_container;
        /// <summary>
        /// TrainingContainer: Optional information
        /// </summary>
        public GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.TrainingContainerVM TrainingContainer
        {
            get
            {
                // This follows the same lazy pattern: the training container is created from
                // Model.Training on first read and cached.
                if (mTraining_container == null) { mTraining_container = new General.Container.TrainingContainerVM(Model.Training); }
                return mTraining_container;
            }
            set { mTraining_container = value; ThrowPropertyChangedEvent("TrainingContainer"); }
        }

        /// <summary>
        /// DeliveryNote: Optional information
        /// </summary>
        private GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.DeliveryNoteContainerVM mDelivery_note;
        /// <summary>
        /// DeliveryNote: Optional information
        /// </summary>
        public GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container.DeliveryNoteContainerVM DeliveryNote
        {
            get
            {
                // The delivery-note container is built from Model.DeliveryNotes once and cached;
                // replacing Model later does not refresh it.
                if (mDelivery_note == null) { mDelivery_note = new General.Container.DeliveryNoteContainerVM(Model.DeliveryNotes); }
                return mDelivery_note;
            }
            set { mDelivery_note = value; ThrowPropertyChangedEvent("DeliveryNote"); }
        }

        /// <summary>
        /// InsikaReportData-Model
        /// </summary>
        public Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData Model { get; set; }
        #endregion
        #region ToDataTransferObject-Methode

        /// <summary>
        /// hands out the corresponding data transfer object from the VM
        /// </summary>
        /// <returns></returns>
        public Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaReportData ToDataTransferObject()
        {
            // Returns the same model instance the view model holds, not a copy.
            return Model;
        }
        #endregion
    }
}
