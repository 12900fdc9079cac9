using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Service.NumberClients
{
    /// <summary>
    /// Queries the maximum number of supported clients.
    /// </summary>
    public class GetMaxNumberClientsCommand : ABaseCommand
    {
        public GetMaxNumberClientsCommand() : base(CommandNames.GetMaxNumberClients, "Get the maximum supported clients")
        {
        }

        public GetMaxNumberClientsCommand(GetMaxNumberClientsCommand pOther) : base(pOther)
        {
            // A non-matching result yields a result with a count of 0; no result stays no result.
            Result = pOther.Result != null ? new MaxNumberClientsResult(pOther.Result as MaxNumberClientsResult) : null;
        }
    }
}
