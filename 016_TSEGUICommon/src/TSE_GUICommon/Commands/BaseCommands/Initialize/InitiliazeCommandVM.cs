/*
 * Adapts an InitializeCommand for the view by keeping it as Model. When converted back, the
 * command's parameter is refreshed from the parameter view model held by ACommandVM.
 */
using CytaNex.Commands.BaseCommands.Initiliaze;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Initialize
{
    public class InitiliazeCommandVM : ACommandVM, IConvertableViewModel<InitializeCommand>
    {
        public InitiliazeCommandVM(InitializeCommand pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public InitializeCommand Model { get; set; }

        public void SetValues(InitializeCommand pModel)
        {
            Model = pModel;
            
        }

        public InitializeCommand ToDataTransferObject()
        {
            // Only an InitializeParameterVM is converted and written to Model.Parameter. Any other
            // parameter view model, or none, leaves Model.Parameter as it was.
            if( Parameter is InitializeParameterVM lParameter)
            {
                Model.Parameter = lParameter.ToDataTransferObject();
            }

            return Model;
        }
    }
}
