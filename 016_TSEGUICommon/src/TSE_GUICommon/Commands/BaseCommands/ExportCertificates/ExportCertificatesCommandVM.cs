/*
 * Gives the export-certificates command a view model that adds nothing to ACommandVM and only
 * passes the command to its constructor.
 */
using CytaNex.Commands.General;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.BaseCommands.ExportCertificates
{
    public class ExportCertificatesCommandVM : ACommandVM
    {
        public ExportCertificatesCommandVM(ACommand pCommand) : base(pCommand)
        {
        }
    }
}
