using CytaNex.Commands.BaseCommands.Export;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export
{
    /// <summary>
    /// ViewModel for a Export command.
    /// </summary>
    public class ExportCommandVM : ACommandVM
    {
        /// <summary>
        /// .ctor for ExportCommandVM
        /// </summary>
        public ExportCommandVM(ExportCommand pCommand) : base(pCommand)
        {

        }
    }
}
