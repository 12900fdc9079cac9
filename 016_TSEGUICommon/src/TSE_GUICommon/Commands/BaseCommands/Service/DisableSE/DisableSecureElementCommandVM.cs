/*
 * Wraps a DisableSecureElementCommand for the view. The constructor passes the command to
 * ACommandVM and then to SetValues.
 */
using CytaNex.Commands.BaseCommands.DisableSecureElement;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.BaseCommands.Service.DisableSE
{
    public class DisableSecureElementCommandVM : ACommandVM
    {
        public DisableSecureElementCommandVM(DisableSecureElementCommand pCommand) : base(pCommand)
        {
            // No SetValues is declared in this class, so this call reaches the one inherited from
            // ACommandVM, with the same command given to the base constructor.
            SetValues(pCommand);
        }
    }
}
