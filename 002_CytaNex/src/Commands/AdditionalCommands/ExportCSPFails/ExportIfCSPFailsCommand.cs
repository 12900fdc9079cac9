/*
 * Defines the command that sets whether export stays allowed when the self test fails on the CSP.
 * Its constructor attaches an ExportEnabledCSPFailsParameter whose flag starts false.
 */
using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
using CytaNex.Commands.General;

namespace CytaNex.Commands.AdditionalCommands.ExportCSPFails
{
    public class ExportIfCSPFailsCommand : AAdditionalCommand
    {
        public ExportIfCSPFailsCommand() :
            base(CommandNames.ExportAllowedIfCSPFails, "If true, the export from TSE is allowed, when the selfTest fails because the CSP does not work correctly")
        {
            Parameter = new ExportEnabledCSPFailsParameter(); 
        }
    }
}
