/*
 * Command to read a log message. It derives from ACommand directly and has an empty description.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.ReadLogMessage
{
    public class ReadLogMessageCommand : ACommand
    {
        public ReadLogMessageCommand() : base(CommandNames.ReadLogMessage, "")
        {
        }

        public ReadLogMessageCommand(ACommand pOther) : base(pOther)
        {
        }
    }
}
