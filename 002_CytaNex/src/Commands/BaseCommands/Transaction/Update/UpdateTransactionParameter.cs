/*
 * Transaction parameter that adds the ID of the transaction to update.
 */
namespace CytaNex.Commands.BaseCommands.Transaction.Update
{
    public class UpdateTransactionParameter : ATransactionParameter
    {
        public UpdateTransactionParameter(UpdateTransactionParameter pOther) : base(pOther)
        {
            if(pOther == null)
            {
                return;
            }
            // A null source leaves TransactionID at 0 and all base values empty.
            TransactionID = pOther.TransactionID;
        }

        public UpdateTransactionParameter() : base(null)
        {
        }

        public long TransactionID
        {
            get;
            set;
        }

        public override string ToString()
        {
            return base.ToString() + "\n" +
                   "TransactionID: " + TransactionID.ToString();
        }
    }
}
