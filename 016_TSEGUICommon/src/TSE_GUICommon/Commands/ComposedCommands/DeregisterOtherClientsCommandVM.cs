/*
 * Wraps a deregister-client command. The constructor hands the command to the base class only, so
 * the typed Model stays null until SetValues is called with a DeRegisterClientCommand.
 */
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.General;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.ComposedCommands
{
    public class DeregisterOtherClientsCommandVM : ACommandVM, IConvertableViewModel<DeRegisterClientCommand>
    {
        public DeregisterOtherClientsCommandVM(ACommand pModel) : base(pModel)
        {
            // The base. prefix selects the base class's SetValues rather than this class's
            // overload for DeRegisterClientCommand.
            base.SetValues(pModel);
        }

        public DeRegisterClientCommand Model { get; set; }

        public void SetValues(DeRegisterClientCommand pModel)
        {
            Model = pModel;
        }

        public DeRegisterClientCommand ToDataTransferObject()
        {
            return Model;
        }
    }
}
