/*
 * Holds the head of one transaction: type, description, training and storno flags, sequence and
 * transaction numbers, start and end times, the closing register, user, buyer and two string
 * lists. type, timestamp_start and timestamp_end are read-only strings computed on each read from
 * enum and DateTime properties. Those typed properties are marked IgnoreDataMember, so code sets
 * them while serializers emit the strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.SimpleSerializer.Attributes;
using Common_Journal.SimpleSerializer.Interfaces;
using ServiceStack.Text;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head
{
    [Serializable]
    public class TransactionHead
    {
        #region Constructors

        public TransactionHead()
        {
        }

        #endregion

        #region Propertys
        public string type { get {
                return TransactionTypeToString(TransactionTypeAsEnum);
            }
        }

        /// <summary>
        /// Maps each TransactionType to its enum name, except AndereVorgänge, which is written with
        /// a space as "Andere Vorgänge".
        /// </summary>
        private static string TransactionTypeToString(TransactionType pTransactionTypeAsEnum)
        {
            if (pTransactionTypeAsEnum == TransactionType.AndereVorgänge)
            {
                return "Andere Vorgänge";
            }
            else
            {
                return pTransactionTypeAsEnum.ToString();
            }
        }

        [IgnoreDataMember]
        public TransactionType TransactionTypeAsEnum { get; set; }

        public string description { get; set; }
        /// <summary>
        /// DefaultValue does not assign anything; the flag starts false only because that is the
        /// bool default.
        /// </summary>
        [DefaultValue(false)]
        public bool training { get; set; }
        [DefaultValue(false)]
        public bool storno { get; set; }

        public long sequence_number { get; set; }


        public long number { get; set; }

        public string timestamp_start
        {
            get
            {
                // An unset TimeStampStartAsDateTime is DateTime.MinValue, and that value is what
                // gets formatted.
                return TaxonomieDateFormatter.DateToString(TimeStampStartAsDateTime);
            }
        }

        public ClosingCashregister closing_cash_register { get; set; }

        public string timestamp_end
        {
            get
            {
                return TaxonomieDateFormatter.DateToString(TimeStampEndAsDateTime);
            }
        }
        public List<string> external_delivery_numbers { get; set; }

        [IgnoreDataMember]
        public DateTime TimeStampStartAsDateTime { get; set; }
        [IgnoreDataMember]
        public DateTime TimeStampEndAsDateTime { get; set; }
        public User user { get; set; }
        public Buyer buyer { get; set; }

        public List<string> allocation_groups { get; set; }
        #endregion

    }
}
