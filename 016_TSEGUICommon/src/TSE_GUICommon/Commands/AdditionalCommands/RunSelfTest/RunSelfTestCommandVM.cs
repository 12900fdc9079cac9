/*
 * Hands a RunSelfTestCommand to ACommandVM for binding; the constructor body is empty and no
 * members are added.
 */
using CytaNex.Commands.AdditionalCommands.SelfTest;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.RunSelfTest
{
    public class RunSelfTestCommandVM : ACommandVM
    {
        public RunSelfTestCommandVM(RunSelfTestCommand pCommandVM): base(pCommandVM) { 
        
        }

    }
}
