/*
 * Result of finishing a transaction. All of its data comes from ATransactionResult.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Transaction.Finish
{
    public class FinishTransactionResult : ATransactionResult
    {
        public FinishTransactionResult(FinishTransactionResult finishTransactionResult) : base(finishTransactionResult)
        {

        }

        public FinishTransactionResult() : base()
        {
        }
    }
}
