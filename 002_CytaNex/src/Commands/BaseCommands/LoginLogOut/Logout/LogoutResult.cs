/*
 * Result of a logout, holding only whether it succeeded. A copy made from null reports false.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.Logout
{
    public class LogoutResult : AResult
    {
        public LogoutResult(LogoutResult pLogoutResult) : base(pLogoutResult)
        {
            if(pLogoutResult == null)
            {
                return;
            }
            Success = pLogoutResult.Success;
        }

        public LogoutResult() : base()
        {
        }

        public bool Success
        {
            get;
            set;
        }
    }
}
