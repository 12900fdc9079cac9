/*
 * Returns open transaction IDs as a list of long values.
 */
using CytaNex.Commands.General.Result;
using System.Collections.Generic;

namespace CytaNex.Commands.AdditionalCommands.GetOpenTransactions
{
    public class GetOpenTransactionsResult : AResult
    {
        public GetOpenTransactionsResult(GetOpenTransactionsResult pOther) : base(pOther)
        {
            // After the base copy, a null source leaves TransactionIDs null. Otherwise the copy
            // always gets its own list, which is empty when the source list is null, so later
            // edits to one list never change the other.
            if(pOther == null) { return; }
            this.TransactionIDs = new List<long>();
            if(pOther.TransactionIDs != null)
            {
                foreach (long transactionID in pOther.TransactionIDs)
                {
                    TransactionIDs.Add(transactionID);
                }
            }
        }
        public GetOpenTransactionsResult()
        {

        }
        public List<long> TransactionIDs { get; set; }
    }
}
