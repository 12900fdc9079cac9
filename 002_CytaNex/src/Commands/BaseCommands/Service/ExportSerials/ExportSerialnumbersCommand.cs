using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Service.ExportSerials
{
    /// <summary>
    /// Exports the serial numbers of every TSE behind the interface.
    /// </summary>
    public class ExportSerialnumbersCommand : ABaseCommand
    {
        public ExportSerialnumbersCommand() : base(CommandNames.ExportSerialNumbers, "Exports the serialNumbers of the TSE(s) behind this interface")
        {
        }

        public ExportSerialnumbersCommand(ExportSerialnumbersCommand pOther) : base(pOther)
        {
            // Copies the result list so the clone gets its own list; no result stays no result.
            Result = pOther.Result != null ? new ExportSerialnumbersResult(pOther.Result as ExportSerialnumbersResult) : null;
        }
    }
}
