/*
 * Authentication outcome. Ok is member zero, so a default value reads Ok.
 */
namespace CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate
{
    public enum AuthenticationResultEnum
    {
        Ok,
        Failed,
        PinIsBlocked,
        UnknownUserID
    }
}
