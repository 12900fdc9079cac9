/*
 * Holds a GetCurrentNumberClientsCommand as Model for the view. Because the command carries no
 * editable fields here, ToDataTransferObject returns the same object the constructor received.
 */
using CytaNex.Commands.BaseCommands.Service.NumberClients;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Service.CurrentNumberClients
{
    public class GetCurrentNumberClientsCommandVM : ACommandVM, IConvertableViewModel<GetCurrentNumberClientsCommand>
    {
        public GetCurrentNumberClientsCommandVM(GetCurrentNumberClientsCommand pCommand) : base(pCommand)
        {
            SetValues(pCommand);
        }

        public GetCurrentNumberClientsCommand Model { get; set; }

        public void SetValues(GetCurrentNumberClientsCommand pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// The command is returned as stored, with no values copied into it first.
        /// </summary>
        public GetCurrentNumberClientsCommand ToDataTransferObject()
        {
            return Model;
        }
    }
}
