/*
 * Kinds of device user and a user's current status.
 */
namespace CytaNex.UserAuth
{
    public enum TSEUserType
    {
        Admin = 0,
        TimeAdmin = 1,
        SuperUser = 2
    }

    public enum UserStatus
    {
        Normal = 0,
        Blocked = 1,
        LoggedIn = 2
    }
}
