/*
 * Holds the TSE's reported limit on simultaneously open transactions as a result object; the copy
 * constructor hands the source to the base constructor, then copies the limit.
 */
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands.BaseCommands.Service.NumberTransactions
{
    /// <summary>
    /// Upper limit of open transactions reported by the TSE.
    /// </summary>
    public class MaxNumberTransactionResult : AResult
    {
        public MaxNumberTransactionResult(MaxNumberTransactionResult pOther) : base(pOther)
        {
            // A null pOther fails here at the latest, when its limit is read.
            MaxNumberTransactions = pOther.MaxNumberTransactions;
        }

        public long MaxNumberTransactions
        {
            get;
            set;
        }

        /// <summary>
        /// MaxNumberTransactions stays 0 until it is set.
        /// </summary>
        public MaxNumberTransactionResult() : base()
        {

        }
    }
}
