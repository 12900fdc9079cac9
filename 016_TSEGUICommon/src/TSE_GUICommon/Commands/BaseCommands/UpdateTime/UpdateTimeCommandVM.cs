using CytaNex.Commands.BaseCommands.SetTime;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime.Req;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.UpdateTime
{
    public class UpdateTimeCommandVM : ACommandVM
    {
        public UpdateTimeCommandVM(UpdateTimeCommand pModel) : base(pModel)
        {
            // The parameter starts from a fresh UpdateTimeParameter, not from anything the command
            // holds.
            Parameter = new SetTimeParameterVM(new UpdateTimeParameter());
        }
    }
}
