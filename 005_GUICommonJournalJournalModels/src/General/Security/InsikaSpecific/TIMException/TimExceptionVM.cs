using Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.TIMException
{
    /// <summary>
    /// TimExceptionVM
    /// </summary>
    public class TimExceptionVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception.TimException>
    {
        #region c´tor
        /// <summary>
        /// Assigns the given Model to the .NET related object TimeExceptionVM<br />
        /// Additionall set the visibility 
        /// </summary>
        /// <param name="pModel">Corresponding model to this ViewModel, TimExceptionVM Object</param>
        public TimExceptionVM(Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception.TimException pModel)
        {
            // A null model is allowed here; SetValues replaces it with an empty TimException, and
            // visibility follows from that model.
            SetValues(pModel);
        }
        #endregion

        #region ClassMethods
        /// <summary>
        /// ExceptionList: Prepare Exception-Container
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception.TimException pModel)
        {
            // Substituting an empty exception keeps Model non-null, so ErrorExists can be read
            // below without a null check.
            if (pModel == null) { pModel = new Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception.TimException(); }
            Model = pModel;
            // Visibility is set on every call in both branches, so calling SetValues again with a
            // model that has no error hides an element that was shown before.
            if (Model.ErrorExists) { SetVisible(true); }
            else { SetInvisible(); }
        }
        #endregion

        /// <summary>
        /// ExceptionContainer-Model
        /// </summary>
        public Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception.TimException Model { get; set; }
        #region ToDataTransferObject-Methode
        /// <summary>
        /// hands out the corresponding data transfer object from the VM
        /// </summary>
        /// <returns></returns>
        public Common_Journal.JournalModels.General.Security.InsikaSpecific.Exception.TimException ToDataTransferObject()
        {
            // Returns the wrapped instance, which is the empty substitute if null was passed in.
            return Model;
        }
        #endregion
    }

}
