/*
 * Tracks a span of transaction IDs as a NumberRange that widens to cover each added ID;
 * TransactionRangeList is a named collection of such spans.
 */
using Common_Journal.General;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.TransactionRange
{
    public class TransactionRange : NumberRange
    {
        public TransactionRange(long pTransactionID) : base(pTransactionID)
        {

        }

        public TransactionRange(long pTransactionID1, long pTransactionID2) : base(pTransactionID1, pTransactionID2)
        {

        }

        /// <summary>
        /// Moves at most one bound per call. For example, 5..9 plus 3 gives 3..9, then plus 12
        /// gives 3..12, and adding 7 changes nothing. Returning after lowering From is enough as
        /// long as From stays at or below To.
        /// </summary>
        public void AddTransactionID(long pTransactionID)
        {
            // Expand From-Value
            if (From > pTransactionID)
            {
                From = pTransactionID;
                return;
            }

            // Expand To-Value
            if (To < pTransactionID)
            {
                To = pTransactionID;
            }
        }
    }

    public class TransactionRangeList : List<TransactionRange>
    {
    }
}
