/*
 * Defines the command that fetches registered clients. It attaches no parameter, and the second
 * constructor accepts any ACommand for the base copy.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.AdditionalCommands.ListRegisteredClients
{
    public class ListRegisteredClientsCommand : AAdditionalCommand
    {
        public ListRegisteredClientsCommand()
            : base(CommandNames.ListRegisteredClients, "Fetches all clients that has been registered before")
        {
        }
        public ListRegisteredClientsCommand(ACommand pOther)
            : base(pOther)
        {

        }
    }
}
