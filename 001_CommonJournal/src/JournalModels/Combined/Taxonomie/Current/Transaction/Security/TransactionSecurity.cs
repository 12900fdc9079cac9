using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Security;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Security
{
    /// <summary>
    /// Signature block of one transaction.
    /// </summary>
    public class TransactionSecurity
    {
        /// <summary>
        /// Type of this security-block.Normaly "ONLINE", or "OFFLINE".
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public SecurityType TypeAsEnum { get; set; }
        /// <summary>
        /// Read-only text of TypeAsEnum, the value that is written out. The enum itself is excluded
        /// from XML and data contracts.
        /// </summary>
        public string type
        {
            get
            {
                return TypeAsEnum.ToString();
            }
        }

        public OperatorField operator_field { get; set; }

        #region TIM

        /// <summary>
        /// "TIM"-ID of the security-block.
        /// </summary>
        public string tim_tp_id { get; set; }

        public int tim_tp_id_no { get; set; }

        /// <summary>
        /// Hash-value shared between receipts.
        /// </summary>
        public string tim_hash_transaction_items { get; set; }

        /// <summary>
        /// Incremental line-number of these security-stampings issued by the TSE.
        /// </summary>
        public long tim_seq_no_transaction { get; set; }

        /// <summary>
        /// Digital signature of the security block.
        /// </summary>
        public string tim_signature { get; set; }

        #endregion

    }
}
