/*
 * Wraps a set-time result. The base constructor fills the shared result fields, and this class's
 * own Model, which hides the base one, holds the typed result passed to the constructor.
 */
using CytaNex.Commands.BaseCommands.SetTime;
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.UpdateTime.Resp
{
    public class SetTimeResultVM : AResultVM , IConvertableViewModel<SetTimeResult>
    {
        public SetTimeResultVM(SetTimeResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }
        public SetTimeResult Model { get; set; }
        public void SetValues(SetTimeResult pModel)
        {
            Model = pModel;
        }

        public SetTimeResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
