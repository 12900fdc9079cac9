using System;
using Common_Journal.JournalModels.General.Security;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Security
{
    /// <summary>
    /// Security data for one transaction; the type text comes from the enum, which is kept out of
    /// XML and data-contract output.
    /// </summary>
    public class TransactionSecurity
    {
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public SecurityType TypeAsEnum { get; set; }

        /// <summary>
        ///   Art der Security-Lösung für Signaturstellung der KU-O, DSFinV-K
        /// </summary>
        public String type
        {
            // Read-only, so the enum value cannot be restored from JSON.
            get { return this.TypeAsEnum.ToString(); }
        }

        /// <summary>
        ///   Operationsprozedur
        /// </summary>
        public String tim_operator { get; set; }

        /// <summary>
        ///   Unique serial number of TIM10000000000 - 9999999999
        /// </summary>
        public String tim_tp_id_no { get; set; }

        /// <summary>
        ///   The TSE Version (TIM Version) must contain the TSE data (Currently mandatory "v1.0")
        /// </summary>
        public String tim_tp_id { get; set; }

        /// <summary>
        ///   base64 coded 64bits sha256
        /// </summary>
        public String tim_hash_transaction_items { get; set; }

        /// <summary>
        ///   1-1000000000 - Transaction Invoice number
        /// </summary>
        public Int64 tim_seq_no_transaction { get; set; }

        /// <summary>
        ///   Base 64 x 12
        /// </summary>
        public String tim_signatur { get; set; }
    }
}
