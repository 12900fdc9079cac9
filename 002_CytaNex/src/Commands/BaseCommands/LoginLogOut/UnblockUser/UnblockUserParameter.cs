/*
 * Carries the user ID, the PUK and the new PIN needed to unblock a user.
 */
using CytaNex.Commands.General.Para;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser
{
    public class UnblockUserParameter : AParameter
    {
        /// <summary>
        /// The source must not be null; all three strings are taken over.
        /// </summary>
        public UnblockUserParameter(UnblockUserParameter pOther)
        {
            UserID = pOther.UserID;
            PUK = pOther.PUK;
            NewPin = pOther.NewPin;
        }

        public UnblockUserParameter() : base()
        {
        }

        public string UserID
        {
            get;
            set;
        }

        public string PUK
        {
            get;
            set;
        }

        public string NewPin
        {
            get;
            set;
        }
    }
}
