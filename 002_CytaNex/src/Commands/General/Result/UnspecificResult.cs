/*
 * Result type with no fields beyond AResult; copying keeps SerialTSE and Exception.
 */
namespace CytaNex.Commands.General.Result {
    public class UnspecificResult : AResult {
        public UnspecificResult(UnspecificResult unspecificResult) : base(unspecificResult) {
        }

        public UnspecificResult() { }
    }
}
