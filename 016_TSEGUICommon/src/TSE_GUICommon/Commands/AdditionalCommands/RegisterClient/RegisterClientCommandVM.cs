/*
 * Binds a RegisterClientCommand to the view through ACommandVM, adding nothing beyond handing the
 * command to the base constructor.
 */
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.RegisterClient
{
    public class RegisterClientCommandVM : ACommandVM
    {
        public RegisterClientCommandVM(RegisterClientCommand pCommandVM) : base(pCommandVM) { }
    }
}
