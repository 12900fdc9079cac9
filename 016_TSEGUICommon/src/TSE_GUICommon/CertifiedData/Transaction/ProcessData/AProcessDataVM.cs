/*
 * Base for process-data view models. It stores the process-data model, exposes the model's plain
 * content as a byte list built on demand, and declares Merge and Clear for each concrete kind to
 * define. ToDataTransferObject here returns the stored model unchanged; it is not virtual, so a
 * caller holding only this base type gets this version rather than a derived class's.
 */
namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData
{
    using CytaNex.LogMessages.ApplicationData.Transaction;

    using TSE_GUICommon.General;
    using TSE_GUICommon.General.ByteList;

    /// <summary>
    /// 
    /// </summary>
    public abstract class AProcessDataVM : ABaseVM, IConvertableViewModel<AProcessData>
    {
        #region Constructor
        #region AProcessDataVM(AProcessData pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        protected AProcessDataVM(AProcessData pModel)
        {
            this.SetValues(pModel);
        }
        #endregion AProcessDataVM(AProcessData pModel)
        #endregion Constructor

        #region Methods
        #region Merge(AProcessDataVM pOther)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pOther"></param>
        public abstract void Merge(AProcessDataVM pOther);
        #endregion

        #region Clear()
        /// <summary>
        /// 
        /// </summary>
        public abstract void Clear();
        #endregion Clear()
        #endregion Methods

        #region Properties
        #region RawContent
        /// <summary>
        /// 
        /// </summary>
        private ByteListVM mRawContent;

        /// <summary>
        /// 
        /// </summary>
        public ByteListVM RawContent
        {
            get
            {
                // Built once, on first read, from the model's plain content; while Model is null,
                // the getter returns null and tries again on the next read.
                if (this.mRawContent == null && this.Model != null)
                {
                    this.mRawContent = new ByteListVM(this.Model.PlainContent);
                }

                return this.mRawContent;
            }
            set
            {
                this.mRawContent = value;
                this.ThrowPropertyChangedEvent("RawContent");
            }
        }
        #endregion RawContent
        #endregion Properties

        #region Conversion
        #region Model
        /// <summary>
        /// 
        /// </summary>
        public AProcessData Model { get; set; }
        #endregion Model

        #region SetValues(AProcessData pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(AProcessData pModel)
        {
            // Derived constructors run after this one, so this base Model is set before their own
            // SetValues runs.
            this.Model = pModel;
        }
        #endregion SetValues(AProcessData pModel)

        #region ToDataTransferObject()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public AProcessData ToDataTransferObject()
        {
            // For an order receipt, this returns the model without writing the edited positions
            // back, which is why ProcessDataVMFactory.ToModel calls the derived version instead.
            return this.Model;
        }
        #endregion ToDataTransferObject()
        #endregion Conversion

        #region ToString()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the model's text when a model is present, and the default object text
            // otherwise.
            if (this.Model != null)
            {
                return this.Model.ToString();
            }

            return base.ToString();
        }
        #endregion ToString()
    }
}
