/*
 * Wraps a DeregisterClientResult in the shared result view model base; it adds no properties of
 * its own.
 */
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.AdditionalCommands.DeRegisterClient
{
    public class DeRegisterClientResultVM : AResultVM
    {
        public DeRegisterClientResultVM(DeregisterClientResult pModel) : base(pModel)
        {
        }
    }
}
