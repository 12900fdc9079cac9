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
            // A non-matching or null result yields a result with a count of 0.
            Result = new MaxNumberClientsResult(pOther.Result as MaxNumberClientsResult);
        }
    }
}
