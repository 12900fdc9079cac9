using CytaNex.Commands.BaseCommands.Export;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export
{
    /// <summary>
    /// VM for an Export command result.
    /// </summary>
    public class ExportResultVM : AResultVM, IConvertableViewModel<ExportResult>
    {

        /// <summary>
        /// .ctor for ExportResultVM.
        /// </summary>
        public ExportResultVM(ExportResult pModel) : base(pModel)
        {
            // Unlike the parameter view models, a null result is stored as it is; Model may then
            // be null.
            SetValues(pModel);
        }
        
        #region IConvertableViewModel implementation

        /// <summary>
        /// Conversion between ViewModel and data Model.
        /// </summary>
        public ExportResult Model { get; set; }

        /// <summary>
        /// Sets the ViewModel / ModelData.
        /// </summary>
        public void SetValues(ExportResult pModel)
        {
            // No null check here, so ToDataTransferObject returns whatever was passed in, null
            // included.
            Model = pModel;
        }

        /// <summary>
        /// Converts to Model data and returns the Model data.
        /// </summary>
        public ExportResult ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
