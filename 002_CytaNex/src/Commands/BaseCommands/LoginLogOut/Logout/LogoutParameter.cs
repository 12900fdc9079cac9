/*
 * Carries the ID of the user to log out. Copying from null gives a parameter with a null UserID.
 */
using CytaNex.Commands.General.Para;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.Logout
{
    public class LogoutParameter : AParameter
    {
        public LogoutParameter(LogoutParameter pOtherParameter)
        {
            if(pOtherParameter == null)
            {
                return;
            }
            UserID = pOtherParameter.UserID;
        }

        public LogoutParameter() : base()
        {
        }

        public string UserID
        {
            get;
            set;
        }
    }
}
