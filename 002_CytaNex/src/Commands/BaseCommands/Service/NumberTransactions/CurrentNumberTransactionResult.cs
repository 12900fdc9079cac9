/*
 * Result carrying the current number of open transactions.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Service.NumberTransactions
{
    public class CurrentNumberTransactionResult : AResult
    {
        public CurrentNumberTransactionResult(CurrentNumberTransactionResult currentNumberTransactionResult) : base(currentNumberTransactionResult)
        {
            // The source must not be null, because its count is read without a check.
            this.CurrentNumberTransactions = currentNumberTransactionResult.CurrentNumberTransactions;
        }

        public CurrentNumberTransactionResult() : base()
        {

        }

        public long CurrentNumberTransactions
        {
            get;
            set;
        }
    }
}
