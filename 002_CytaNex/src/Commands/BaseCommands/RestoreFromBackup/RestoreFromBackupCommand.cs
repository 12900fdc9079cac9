/*
 * Command to restore from a backup, with an empty description. Its copy constructor accepts any
 * ACommand.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.RestoreFromBackup
{
    public class RestoreFromBackupCommand : ABaseCommand
    {
        public RestoreFromBackupCommand() : base(CommandNames.RestoreFromBackup, "")
        {
        }

        public RestoreFromBackupCommand(ACommand pOther) : base(pOther)
        {
        }
    }
}
