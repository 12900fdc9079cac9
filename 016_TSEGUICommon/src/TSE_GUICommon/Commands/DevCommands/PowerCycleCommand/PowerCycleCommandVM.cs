/*
 * Wraps a power-cycle command. The constructor passes the command to the base class only, so the
 * typed Model stays null until SetValues is called. ToDataTransferObject returns the value stored
 * last.
 */
using CytaNex.Commands.DevCommands.PowerCycle;
using CytaNex.Commands.General;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.DevCommands.PowerCycleCommand
{
    public class PowerCycleCommandVM : ACommandVM, IConvertableViewModel<CytaNex.Commands.DevCommands.PowerCycle.PowerCycleCommand>
    {
        public PowerCycleCommandVM(ACommand pModel) : base(pModel)
        {
        }

        public CytaNex.Commands.DevCommands.PowerCycle.PowerCycleCommand Model { get; set; }

        public void SetValues(CytaNex.Commands.DevCommands.PowerCycle.PowerCycleCommand pModel)
        {
            Model = pModel;
        }

        public CytaNex.Commands.DevCommands.PowerCycle.PowerCycleCommand ToDataTransferObject()
        {
            return Model;
        }
    }
}
