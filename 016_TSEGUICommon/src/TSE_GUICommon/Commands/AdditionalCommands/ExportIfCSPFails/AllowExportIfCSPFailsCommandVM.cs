/*
 * Command view model for the export-if-CSP-fails setting; the constructor hands the model to the
 * base class, then to SetValues.
 */
using CytaNex.Commands.AdditionalCommands.ExportCSPFails;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.ExportIfCSPFails
{
    public class AllowExportIfCSPFailsCommandVM : ACommandVM
    {
        public AllowExportIfCSPFailsCommandVM(ExportIfCSPFailsCommand pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        
    }
}
