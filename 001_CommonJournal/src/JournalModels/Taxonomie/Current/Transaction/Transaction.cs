/*
 * Groups a transaction's security block, head and data with a back reference to the owning
 * closing, which is kept out of data-contract output. GetAllBcs turns the transaction's lines into
 * one merged set of business cases, which Transactions uses when it aggregates across many
 * receipts.
 */
using Common_Journal.General.Wrappers;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.General;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Taxonomie.Current.Security;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.Security;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Payment;
using System.Xml.Serialization;
using Common_Journal.Model;
using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction
{
    [Serializable]
    public class Transaction
    {
        public Transaction(CashPointClosing pOwner)
        {
            this.Owner = pOwner;
        }

        [IgnoreDataMember]
        public CashPointClosing Owner {get;set;}


        #region properties

        public TransactionSecurity security { get; set; }
       
        
        public TransactionHead head { get; set; }
        public TransactionData.TransactionData data { get; set; }
        #endregion


        /// <summary>
        /// Starts from an empty BusinessCases and passes each non-null line's business case to
        /// UpdateOrCreate, so lines that share a business case are merged; without data or lines
        /// the result is empty, never null.
        /// </summary>
        public Taxonomie.Current.CashStatement.BusinessCase.BusinessCases GetAllBcs()
        {
            var bcs = new BusinessCases();
            if (this.data != null && this.data.lines != null)
            {
                foreach (var line in this.data.lines)
                {
                    if (line != null)
                    {
                        bcs.UpdateOrCreate(line.business_case);
                    }
                }
            }
            return bcs;
        }

        public void AddSpecificTransactionType(string pName)
        {
        }
    }


   
}
