/*
 * Wraps a single position row model for display. The same model object is given to the base row
 * view model and kept in Model, and ToDataTransferObject returns it unchanged.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position.Rows
{
    public class PositionRowVM : AMDIDEATableRowVM, IConvertableViewModel<PositionRow>
    {
        public PositionRowVM(PositionRow pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        #region Model

        public PositionRow Model { get; set; }

        public void SetValues(PositionRow pModel)
        {
            Model = pModel;
        }

        public PositionRow ToDataTransferObject()
        {
            return Model;
        }

        #endregion Model
    }
}
