/*
 * Declares the dev command that resets the TSE. ACommand does all copying, including the parameter
 * and result.
 */
using CytaNex.Commands.General;

namespace CytaNex.Commands.DevCommands.FactoryReset {
    
    
    public class FactoryResetCommand : ADevCommand {
        
        public FactoryResetCommand() : 
                base(CommandNames.FactoryReset, "Resets the TSE to the factory-state") {
        }
        
        public FactoryResetCommand(FactoryResetCommand pOther) : 
                base(pOther) {
        }
    }
}
