/*
 * Holds a transaction's header: its type, flags, numbers, start and end times, user and buyer. The
 * typed values live in properties kept out of data-contract output, and read-only string
 * properties render them as the type name and as Taxonomie timestamps for serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ExtensionMethods;
using Common_Journal.JournalModels.Taxonomie.Current.General.AmountsPerVatAndRate;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head
{
    [Serializable]
    public class TransactionHead
    {
        public TransactionHead()
        {
        }

        public string type
        {
            get { return TransactionTypeToString(this.TransactionTypeAsEnum); }
        }

        public string notes { get; set; }

        private static string TransactionTypeToString(Taxonomie.Current.Head.TransactionType pTransactionTypeAsEnum)
        {
            return pTransactionTypeAsEnum.ToString();
        }

        [IgnoreDataMember]
        public Taxonomie.Current.Head.TransactionType TransactionTypeAsEnum { get; set; }


        /// <summary>
        /// With DefaultValue(false) and the journal's ignore-defaults JSON settings, a false flag
        /// is left out of the file; when training or storno is true, the tax builders and the
        /// filtering aggregations skip the transaction.
        /// </summary>
        [DefaultValue(false)]
        public bool training { get; set; }

        [DefaultValue(false)]
        public bool storno { get; set; }

       
        public long sequence_number { get; set; }

        /// <summary>
        /// This is the number the receipt progression test and the receipt ID helpers read, not
        /// sequence_number.
        /// </summary>
        public long number { get; set; }
        public string timestamp_start
        {
            get
            {
               return TaxonomieFormatter.DateToTaxoTimestamp(
                   this.TimeStampStartAsDateTime);
            }
            
        }


        public ClosingCashregister closing_cash_register { get; set; }

        public string timestamp_end
        {
            get
            {
                return TaxonomieFormatter.DateToTaxoTimestamp(
                        this.TimeStampEndAsDateTime);
            }
            
        }

      
        public List<string> external_delivery_numbers{ get; set; }

        [IgnoreDataMember]
        public DateTime TimeStampStartAsDateTime { get; set; }

        [IgnoreDataMember]
        public DateTime TimeStampEndAsDateTime { get; set; }


        public User user{ get; set; }

        public Buyer buyer { get; set; }
       


        public List<string> allocation_groups { get; set; }
}
}
