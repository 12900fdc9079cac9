/*
 * Holds the export-permission result unchanged for the view; SetValues and ToDataTransferObject
 * pass the same instance through.
 */
using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.ExportIfCSPFails.Res
{
    public class AllowExportIfCSPFailsResultVM : AResultVM, IConvertableViewModel<ExportAllowedWhenCSPFailsResult>
    {
        public AllowExportIfCSPFailsResultVM(ExportAllowedWhenCSPFailsResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        public ExportAllowedWhenCSPFailsResult Model { get; set; }
        public void SetValues(ExportAllowedWhenCSPFailsResult pModel)
        {
            // No null check here: a null result stays null, and ToDataTransferObject returns null.
            Model = pModel;
        }

        public ExportAllowedWhenCSPFailsResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
