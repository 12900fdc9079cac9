/*
 * Internal states a quick-connect view can show, from a login attempt to a problem.
 */
namespace TSE_GUICommon.Commands.AdditionalCommands.Connect.QuickConnect
{
    internal enum ViewType
    {
        LoginAttempt,
        AuthenticationException,
        UserBlocked,
        Connected,
        NoTSE,
        Hidden,
        Problem
    }
}
