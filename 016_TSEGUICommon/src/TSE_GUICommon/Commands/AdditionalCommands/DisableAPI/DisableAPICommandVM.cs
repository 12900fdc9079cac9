/*
 * Wraps a DisableAPICommand in the shared command view model base; the constructor only hands the
 * command to it.
 */
using CytaNex.Commands.AdditionalCommands.DisableAPI;
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.DisableAPI
{
    public class DisableAPICommandVM : ACommandVM
    {

        public DisableAPICommandVM(DisableAPICommand pCommandVM):base(pCommandVM)
        {

        }
    }
}
