/*
 * Command that exports the certificates of the TSEs behind the API. It sets no parameter of its
 * own and copies only through the base.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.GetCertForLogMessage
{
    public class ExportCertificatesCommand : ABaseCommand
    {
        public ExportCertificatesCommand() : base(CommandNames.ExportCertificatesCommand, "Exports the certificate(s) of the TSEs behind the API")
        {
        }

        public ExportCertificatesCommand(ExportCertificatesCommand pOther) : base(pOther)
        {
        }
    }
}
