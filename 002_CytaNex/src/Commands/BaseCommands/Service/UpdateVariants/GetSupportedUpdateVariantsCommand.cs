/*
 * Command that asks which update behaviours the TSE supports. Both constructors only pass through
 * to ABaseCommand.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Service.UpdateVariants
{
    public class GetSupportedUpdateVariantsCommand : ABaseCommand
    {
        public GetSupportedUpdateVariantsCommand() : base(CommandNames.GetSupportedUpdateVariants, "Gets the supported update behaviour(s) of the TSE")
        {
        }

        public GetSupportedUpdateVariantsCommand(GetSupportedUpdateVariantsCommand pOther) : base(pOther)
        {
        }
    }
}
