/*
 * Wraps a GetTSEInfoCommand in the shared command view model base and adds no behavior of its own.
 */
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo
{
    public class GetTSEInfoCommandVM : ACommandVM
    {
        public GetTSEInfoCommandVM(GetTSEInfoCommand pCommandVM) : base(pCommandVM)
        {
        }
    }
}
