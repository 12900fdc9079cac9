/*
 * Command that unblocks a blocked user account.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser
{
    public class UnblockUserCommand : ABaseCommand
    {
        public UnblockUserCommand() : base(CommandNames.UnblockUser, "Unblocks a user, if a userAccount was blocked before")
        {
            Parameter = new UnblockUserParameter();
        }

        public UnblockUserCommand(UnblockUserCommand pOther) : base(pOther)
        {
            // The source's Parameter must be an UnblockUserParameter, because that copy
            // constructor reads its argument without a null check.
            Parameter = new UnblockUserParameter(pOther.Parameter as UnblockUserParameter);
        }
    }
}
