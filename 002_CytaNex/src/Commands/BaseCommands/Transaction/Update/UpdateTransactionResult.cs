/*
 * Result of updating a transaction. All of its data comes from ATransactionResult.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Transaction.Update
{
    public class UpdateTransactionResult : ATransactionResult
    {
        public UpdateTransactionResult(UpdateTransactionResult updateTransactionResult) : base(updateTransactionResult)
        {

        }

        public UpdateTransactionResult() : base()
        {
        }
    }
}
