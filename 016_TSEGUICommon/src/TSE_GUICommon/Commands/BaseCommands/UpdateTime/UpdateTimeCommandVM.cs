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
            // The parameter is built from the command's own parameter; without one it starts from
            // a fresh UpdateTimeParameter.
            Parameter = new SetTimeParameterVM(pModel.Parameter as UpdateTimeParameter ?? new UpdateTimeParameter());
        }
    }
}
