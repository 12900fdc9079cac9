/*
 * Result of starting a transaction. All of its data comes from ATransactionResult.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Transaction.Start
{
    public class StartTransactionResult : ATransactionResult
    {
        public StartTransactionResult(StartTransactionResult startTransactionResult) : base(startTransactionResult)
        {
        }

        public StartTransactionResult() : base()
        {
        }
    }
}
