/*
 * Result of an unblock attempt, stored as an UnblockResultEnum. Copying from null keeps the enum
 * at its default value.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser
{
    public class UnblockUserResult : AResult
    {
        public UnblockUserResult() : base()
        {
        }

        public UnblockUserResult(UnblockUserResult pOther) : base(pOther)
        {
            if (pOther == null)
            {
                return;
            }
            UnblockResultEnum = pOther.UnblockResultEnum;
        }

        public UnblockResultEnum UnblockResultEnum
        {
            get;
            set;
        }
    }
}
