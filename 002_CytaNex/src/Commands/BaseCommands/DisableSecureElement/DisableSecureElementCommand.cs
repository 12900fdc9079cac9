/*
 * Command that disables the secure element. The default constructor passes its name and
 * description to the base, and the copy constructor accepts any ACommand.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.DisableSecureElement
{
    public class DisableSecureElementCommand : ABaseCommand
    {
        public DisableSecureElementCommand() : base(CommandNames.DisableSecureElement, "Disables the secure element. After this, the TSE is not useable in an productive environment anymore")
        {
        }

        public DisableSecureElementCommand(ACommand pOther) : base(pOther)
        {
        }
    }
}
