/*
 * Outcome of unblocking a user. Ok is member zero and so the default.
 */
namespace CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser
{
    public enum UnblockResultEnum
    {
        Ok, Failed, UnknownUserID, Error
    }
}
