/*
 * Names why a session ended: the user logged out or a timeout.
 */
namespace CytaNex.LogMessages.ApplicationData.System
{
    public enum LogoutCause
    {
        User = 0,
        TimeOut = 1
    }
}
