/*
 * Command that finishes a transaction and holds a FinishTransactionParameter.
 */
using CytaNex.Commands.BaseCommands.Transaction.General;
using CytaNex.Commands.General;

namespace CytaNex.Commands.BaseCommands.Transaction.Finish
{
    public class FinishTransactionCommand : ATransactionCommand
    {
        public FinishTransactionCommand() : base(CommandNames.TransactionFinish, "Finishing a transaction")
        {
            Parameter = new FinishTransactionParameter();
        }

        public FinishTransactionCommand(ATransactionCommand pOther) : base(pOther)
        {
            // The copy always gets a new, empty FinishTransactionParameter; no values come from
            // the source's parameter.
            Parameter = new FinishTransactionParameter();
        }
    }
}
