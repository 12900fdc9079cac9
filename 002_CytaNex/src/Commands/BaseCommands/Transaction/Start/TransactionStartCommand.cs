/*
 * Command that starts a new transaction, holding a TransactionStartParameter.
 */
using CytaNex.Commands.BaseCommands.Transaction.General;
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Transaction.Start
{
    public class TransactionStartCommand : ATransactionCommand
    {
        public TransactionStartCommand() : base(CommandNames.TransactionStart, "Starts a new transaction")
        {
            Parameter = new TransactionStartParameter();
        }

        public TransactionStartCommand(TransactionStartCommand pOther) : base(pOther)
        {
            // If the source's Parameter is not a TransactionStartParameter, the cast gives null
            // and the copy gets an empty parameter.
            Parameter = new TransactionStartParameter(pOther.Parameter as TransactionStartParameter);
        }
    }
}
