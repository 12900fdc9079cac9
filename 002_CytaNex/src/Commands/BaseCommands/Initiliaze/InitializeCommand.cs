/*
 * Command that initializes the TSE. Its default instance carries an empty InitializeParameter,
 * while the copy constructor leaves the parameter to the base.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Initiliaze
{
    public class InitializeCommand : ABaseCommand
    {
        public InitializeCommand() : base(CommandNames.Initialize, "The TSE has to be initialized before productive usage (BSI TR 02153 3.5.2)")
        {
            Parameter = new InitializeParameter();
        }

        public InitializeCommand(InitializeCommand initializeCommand) : base(initializeCommand)
        {
        }
    }
}
