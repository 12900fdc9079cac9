/*
 * Holds one transaction of a cash point closing as security, head and data parts, with a
 * back-reference to the closing that owns it. GetAllBcs walks the data lines and folds each line's
 * business case and per-VAT amounts into one BusinessCases collection, which Transactions then
 * merges across all transactions of a closing.
 */
using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Security;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction
{
	[Serializable]
	public class Transaction
	{
		/// <summary>
		/// The owner is fixed here; the line-number test skips any transaction whose Owner is null.
		/// </summary>
		public Transaction(CashPointClosing pOwner)
		{
			Owner = pOwner;
		}

        [IgnoreDataMember]
        public CashPointClosing Owner { get; set; }
		public TransactionSecurity security { get; set; }
		public TransactionHead head { get; set; }
		public TransactionData data { get; set; }

        public BusinessCases GetAllBcs()
        {
            // Null data, null lines or null entries add nothing, so the result is an empty
            // collection, not null.
            var lReturnBcs = new BusinessCases();

            if (data?.lines != null)
            {
                foreach (var lLine in data.lines)
                {
                    if (lLine != null)
                    {
                        lReturnBcs.UpdateOrCreate(lLine.business_case, lLine.amounts_per_vat_id);
                    }
                }
            }

            return lReturnBcs;
        }
        public void AddSpecificTransactionType(string pName)
        {

        }
	}
}
