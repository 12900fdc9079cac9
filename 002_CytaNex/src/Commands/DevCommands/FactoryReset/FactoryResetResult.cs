/*
 * Result for the factory reset with no fields of its own; copying keeps base fields only.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.DevCommands.FactoryReset {
    public class FactoryResetResult : AResult {
        public FactoryResetResult(FactoryResetResult factoryResetResult)
      : base(factoryResetResult) {
        }

        public FactoryResetResult() { }
    }
}
