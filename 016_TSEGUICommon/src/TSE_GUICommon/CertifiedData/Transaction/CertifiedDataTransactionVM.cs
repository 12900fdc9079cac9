/*
 * Presents a transaction's certified data. It keeps the transaction model, shows the model's
 * additional external data with a placeholder when that data is absent, and builds the
 * process-data view model on demand through ProcessDataVMFactory. Its Model hides the base class's
 * Model of the same name: the base constructor fills the base one, this class's SetValues fills
 * its own, and both end up referring to the passed model.
 */
namespace TSE_GUICommon.CertifiedData.Transaction
{
    using CytaNex.LogMessages.ApplicationData.Transaction;

    using TSE_GUICommon.CertifiedData.Transaction.ProcessData;
    using TSE_GUICommon.General;

    /// <summary>
    /// 
    /// </summary>
    public class CertifiedDataTransactionVM : ACertifiedDataVM, IConvertableViewModel<CertifiedDataTransaction>
    {
        #region Constructor
        #region CertifiedDataTransactionVM(CertifiedDataTransaction pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public CertifiedDataTransactionVM(CertifiedDataTransaction pModel) : base(pModel)
        {
            // Runs after the base constructor and fills this class's Model and AdditionalData;
            // pModel must not be null, because SetValues reads its AdditionalExternalData.
            this.SetValues(pModel);
        }
        #endregion CertifiedDataTransactionVM(CertifiedDataTransaction pModel)
        #endregion Constructor

        #region Properties
        #region ProcessData
        /// <summary>
        /// 
        /// </summary>
        private AProcessDataVM mProcessData;

        /// <summary>
        /// 
        /// </summary>
        public AProcessDataVM ProcessData
        {
            get
            {
                // Built on first read from the model's process data. If that data is null, the
                // factory returns null and the build is retried on each read; an unsupported
                // process-data type makes this getter throw NotSupportedException.
                if (this.mProcessData == null)
                {
                    this.mProcessData = ProcessDataVMFactory.BuildVM(this.Model.ProcessData);
                }

                return this.mProcessData;
            }
            set
            {
                this.mProcessData = value;
                this.ThrowPropertyChangedEvent("ProcessData");
            }
        }
        #endregion ProcessData

        #region AdditionalData
        /// <summary>
        /// 
        /// </summary>
        private string mAdditionalData;

        /// <summary>
        /// 
        /// </summary>
        public string AdditionalData
        {
            get
            {
                return this.mAdditionalData;
            }
            set
            {
                this.mAdditionalData = value;
                this.ThrowPropertyChangedEvent("AdditionalData");
            }
        }
        #endregion AdditionalData

        #endregion Properties

        #region IConvertableViewModel<CertifiedDataTransaction> Members
        #region Model
        /// <summary>
        /// 
        /// </summary>
        public CertifiedDataTransaction Model { get; set; }
        #endregion Model

        #region SetValues(CertifiedDataTransaction pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(CertifiedDataTransaction pModel)
        {
            this.Model = pModel;
            // A null or empty external data string is shown as the text "Empty": for example, ""
            // becomes "Empty", while "abc" stays "abc".
            this.AdditionalData = string.IsNullOrEmpty(this.Model.AdditionalExternalData) ? "Empty" : this.Model.AdditionalExternalData;
        }
        #endregion SetValues(CertifiedDataTransaction pModel)

        #region ToDataTransferObject()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public CertifiedDataTransaction ToDataTransferObject()
        {
            // Returns the stored model as it is; the values held in AdditionalData and ProcessData
            // are not copied into it here.
            return this.Model;
        }
        #endregion ToDataTransferObject()
        #endregion IConvertableViewModel<CertifiedDataTransaction> Members
    }
}
