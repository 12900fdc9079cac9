/*
 * Declares two thin view models for the factory-reset command and its result. Each only passes its
 * model to the base class and adds nothing else.
 */
using CytaNex.Commands.DevCommands.FactoryReset;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.DevCommands.FactoryReset
{
    public class FactoryResetCommandVM : ACommandVM
    {
        public FactoryResetCommandVM(FactoryResetCommand pCommandVM)
            : base(pCommandVM)
        {
        }
    }
    public class FactoryResetResultVM : AResultVM
    {
        public FactoryResetResultVM(FactoryResetResult pModel)
            : base(pModel)
        {

        }
    }
}
