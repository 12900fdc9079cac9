/*
 * Parameter for finishing a transaction. It reuses UpdateTransactionParameter, so it carries the
 * same fields, including TransactionID, and adds nothing.
 */
using CytaNex.Commands.BaseCommands.Transaction.Update;

namespace CytaNex.Commands.BaseCommands.Transaction.Finish
{
    public class FinishTransactionParameter : UpdateTransactionParameter
    {
        public FinishTransactionParameter(FinishTransactionParameter pOther) : base(pOther)
        {
        }

        public FinishTransactionParameter() : base()
        {
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
