/*
 * Head of one transaction: its type, notes, training and storno flags, sequence numbers, start and
 * end time, closing register, user, buyer and allocation groups. The type and both timestamps are
 * stored in an enum and DateTime properties that data-contract serialization skips, and are
 * exposed as read-only strings derived on every read.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head
{
    [Serializable]
    public class TransactionHead
    {
        public TransactionHead()
        {
        }

        #region type / annotations

        /// <summary>
        /// Read-only; change TransactionTypeAsEnum to change what is serialized here.
        /// </summary>
        public string type
        {
            get
            {
                return TransactionTypeToString(TransactionTypeAsEnum);
            }
        }

        /// <summary>
        /// Returns the enum member's name, so renaming a TransactionType member changes the
        /// serialized type string.
        /// </summary>
        private static string TransactionTypeToString(Current.Head.TransactionType pTransactionTypeAsEnum)
        {
            return pTransactionTypeAsEnum.ToString(); 
        }
        [IgnoreDataMember]
        public Current.Head.TransactionType TransactionTypeAsEnum { get; set; }


        public string notes { get; set; }

        /// <summary>
        /// These flags steer filtering in Transactions: GetAggregatedTaxes with its filter on drops
        /// heads with either flag set, while GetTotalSum and the business-case and payment
        /// aggregations drop only training.
        /// </summary>
        [DefaultValue(false)]
        public bool training { get; set; }
        [DefaultValue(false)]
        public bool storno { get; set; }

        #endregion

        #region sequencing

        /// <summary>
        /// "lfd."-number.
        /// </summary>
        public long sequence_number { get; set; }

        /// <summary>
        /// "lfd."-number.
        /// </summary>
        public long number { get; set; }

        #endregion

        #region time expression

        /// <summary>
        /// Start-time of the transaction in iso-8601 YYY-MM-DDTHH:MM;SS(.sss).
        /// </summary>
        public string timestamp_start
        {
            get
            {
                // Formatted by TaxonomieFormatter on each read; if TimeStampStartAsDateTime was
                // never set, DateTime.MinValue is what gets formatted.
                return TaxonomieFormatter.DateToTaxoTimestamp(TimeStampStartAsDateTime);
            }
        }

        /// <summary>
        /// Sets the start-time of the transaction.
        /// </summary>
        [IgnoreDataMember]
        public DateTime TimeStampStartAsDateTime { get; set; }

        /// <summary>
        /// Contains reference to the slave-cashregistry, if the transaction was 
        /// reported from a slave-system to.
        /// </summary>
        public ClosingCashregister closing_cash_register { get; set; }

        /// <summary>
        /// End-time of the transaction like "2019-07-09T09:09:33.439".
        /// </summary>
        public string timestamp_end { get
            {
                // Same as the start timestamp, derived from TimeStampEndAsDateTime on each read.
                return TaxonomieFormatter.DateToTaxoTimestamp(TimeStampEndAsDateTime);
            }
        }

        /// <summary>
        /// The empty constructor sets nothing, so this list, like the other reference members,
        /// stays null until assigned.
        /// </summary>
        public List<string> external_delivery_numbers { get; set; }

        /// <summary>
        /// Sets the end-time of the transaction.
        /// </summary>
        [IgnoreDataMember]
        public DateTime TimeStampEndAsDateTime { get; set; }

        #endregion

        #region user

        /// <summary>
        /// User and buyer are not created here; their own constructors only fill placeholders once
        /// someone creates them.
        /// </summary>
        public User user { get; set; }
        #endregion

        #region buyer

        public Buyer buyer { get; set; }


        #endregion

        #region receipt-supersets

        public List<string> allocation_groups { get; set; } 

        #endregion

    }
}
