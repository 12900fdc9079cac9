using Common_Journal.JournalModels.General.DebugInformation;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.DebugInformation
{
    /// <summary>
    /// ViewModel for the DebugInformation
    /// </summary>
    public class DebugInformationVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.General.DebugInformation.DebugInformation>
    {
        #region c´tor
        /// <summary>
        /// Preperation of the DebugInformation
        /// </summary>
        /// <param name="pInfo"></param>
        public DebugInformationVM(Common_Journal.JournalModels.General.DebugInformation.DebugInformation pInfo)
        {
            // Only stores the reference; unlike the other view models, a null entry is kept as
            // null and no visibility is changed.
            SetValues(pInfo);
        }
        #endregion

        #region Properties
        /// <summary>
        /// DebugInformation-Model
        /// </summary>
        public Common_Journal.JournalModels.General.DebugInformation.DebugInformation Model { get; set; }
        #endregion

        #region Preperation-Methods
        /// <summary>
        /// Preperation of the Values
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(Common_Journal.JournalModels.General.DebugInformation.DebugInformation pModel)
        {
            // No copy is made: the view model and the caller share the same DebugInformation
            // instance.
            Model = pModel;
        }
        #endregion

        #region ToDataTransferObject-Methode
        /// <summary>
        /// hands out the corresponding data transfer object from the VM
        /// </summary>
        /// <returns></returns>
        public Common_Journal.JournalModels.General.DebugInformation.DebugInformation ToDataTransferObject()
        {
            // Hands back the same instance that was passed in, including any changes made to it
            // through the view model.
            return Model;
        }
        #endregion
    }
}
