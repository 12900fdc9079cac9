/*
 * Command that logs out the user named by the parameter's user ID.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.Logout
{
    public class LogoutCommand : ABaseCommand
    {
        public LogoutCommand() : base(CommandNames.LogOut, "Logs a user out")
        {
            Parameter = new LogoutParameter();
        }

        public LogoutCommand(LogoutCommand pOther) : base(pOther)
        {
            // If the source's Parameter is not a LogoutParameter, the cast gives null and the copy
            // gets a null UserID.
            Parameter = new LogoutParameter(pOther.Parameter as LogoutParameter);
        }


    }
}
