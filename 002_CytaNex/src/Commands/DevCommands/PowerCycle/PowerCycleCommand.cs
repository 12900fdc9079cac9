/*
 * Declares the dev command that simulates a power cycle. Its copy constructor accepts any ACommand
 * and lets ACommand do the copying.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.DevCommands.PowerCycle {
    public class PowerCycleCommand : ADevCommand {
        
        public PowerCycleCommand() : 
                base(CommandNames.PowerCycle, "Simulates a powerCycle (power-off and power-on again) of the TSE") {
        }

        public PowerCycleCommand(ACommand pOther) : 
                base(pOther) {
        }
    }
}
