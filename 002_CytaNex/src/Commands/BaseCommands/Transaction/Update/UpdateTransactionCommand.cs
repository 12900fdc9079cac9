/*
 * Command that updates an existing transaction. Unlike start and finish, its default constructor
 * assigns no parameter.
 */
using CytaNex.Commands.BaseCommands.Transaction.General;
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Transaction.Update
{
    public class UpdateTransactionCommand : ATransactionCommand
    {
        public UpdateTransactionCommand() : base(CommandNames.TransactionUpdate, "Updates an existing transaction")
        {            
        }

        public UpdateTransactionCommand(UpdateTransactionCommand pOther) : base(pOther)
        {
        }
    }
}
