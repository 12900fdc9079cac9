/*
 * Wraps a certified-data model for the view layer and hands it back unchanged. The constructor
 * stores the model through SetValues, and ToDataTransferObject returns that same stored reference.
 * The view model adds no conversion of its own, and derived view models such as
 * CertifiedDataTransactionVM build on the stored model.
 */
namespace TSE_GUICommon.CertifiedData
{
    using CytaNex.LogMessages.ApplicationData.General;

    using TSE_GUICommon.General;

    /// <summary>
    /// 
    /// </summary>
    public abstract class ACertifiedDataVM : ABaseVM, IConvertableViewModel<ACertifiedData>
    {
        #region Constructor
        #region ACertifiedDataVM(ACertifiedData pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        protected ACertifiedDataVM(ACertifiedData pModel)
        {
            // Derived constructors run after this one, so the base Model is already set when they
            // call their own SetValues.
            this.SetValues(pModel);
        }
        #endregion ACertifiedDataVM(ACertifiedData pModel)
        #endregion Constructor

        #region IConvertableViewModel<ACertifiedData> Members
        #region Model
        /// <summary>
        /// 
        /// </summary>
        public ACertifiedData Model { get; set; }
        #endregion Model

        #region SetValues(ACertifiedData pModel)
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(ACertifiedData pModel)
        {
            this.Model = pModel;
        }
        #endregion SetValues(ACertifiedData pModel)

        #region ToDataTransferObject()
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public ACertifiedData ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion ToDataTransferObject()
        #endregion IConvertableViewModel<ACertifiedData> Members
    }
}
