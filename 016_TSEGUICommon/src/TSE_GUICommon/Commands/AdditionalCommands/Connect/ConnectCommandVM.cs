/*
 * Adapts a connect command for the view: the constructor stores the model and builds a parameter
 * view model, and ToDataTransferObject converts that parameter back onto the same model before
 * returning it.
 */
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.General;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.AdditionalCommands.Connect
{
    public class ConnectCommandVM : ACommandVM, IConvertableViewModel<ConnectCommand>
    {
        public ConnectCommandVM(ConnectCommand pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        public ConnectCommand Model { get; set; }

        public void SetValues(ConnectCommand pModel)
        {
            // A null model is replaced with a new default command.
            if (pModel == null)
            {
                pModel = new ConnectCommand();
            }
            Model = pModel;
            // The parameter always starts from ConnectionStandardParameter.StandardParameter,
            // whatever parameter the passed model carried.
            Parameter = new ConnectCommandParameterVM(ConnectionStandardParameter.StandardParameter);
        }

        public ConnectCommand ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ConnectCommand();
            }
            Model.Parameter = TSE_GUICommon.Commands.General.ParameterFactory.ToModel(Parameter);
            return Model;
        }
    }
}
