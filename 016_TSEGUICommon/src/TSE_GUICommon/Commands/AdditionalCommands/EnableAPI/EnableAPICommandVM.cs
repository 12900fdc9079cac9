/*
 * Wraps an EnableAPICommand in the shared command view model base, adding no behavior of its own.
 */
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.EnableAPI
{
    public class EnableAPICommandVM : ACommandVM
    {
        public EnableAPICommandVM(EnableAPICommand pCommandVM) : base(pCommandVM)
        {

        }
    }
}
