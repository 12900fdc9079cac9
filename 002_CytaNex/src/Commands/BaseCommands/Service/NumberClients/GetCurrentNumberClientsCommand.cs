using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Service.NumberClients
{
    /// <summary>
    /// Queries the registered client count.
    /// </summary>
    public class GetCurrentNumberClientsCommand : ABaseCommand
    {
        public GetCurrentNumberClientsCommand() : base(CommandNames.GetCurrentNumberClients, "Gets the current number of clients registered to the TSE")
        {
        }

        public GetCurrentNumberClientsCommand(GetCurrentNumberClientsCommand pOther) : base(pOther)
        {
            // Any other result type casts to null, giving an empty result with a count of 0; no
            // result stays no result.
            Result = pOther.Result != null ? new CurrentNumberClientsResult(pOther.Result as CurrentNumberClientsResult) : null;
        }
    }
}
