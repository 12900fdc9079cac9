/*
 * Security data for a transaction; the security type is held as an enum that is kept out of XML
 * and data-contract output and is serialized through type as the enum's name.
 */
using System.Xml.Serialization;
using Common_Journal.General.Wrappers;
using Common_Journal.Model;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.Security;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.Security
{
    public class TransactionSecurity
    {
        [System.Xml.Serialization.XmlIgnore]
        [IgnoreDataMember]
        public Taxonomie.Current.Security.SecurityType TypeAsEnum { get; set; }

        /// <summary>
        /// This property has no setter, so deserializing type does not set TypeAsEnum.
        /// </summary>
        public string type
        {
            get { return this.TypeAsEnum.ToString(); }
        }
        
        public OperatorField operator_field { get; set; }

        public string tim_tp_id { get; set; }

        public int tim_tp_id_no { get; set; }
        public string tim_hash_transaction_items { get; set; }
        public long tim_seq_no_transaction { get; set; }

        public string tim_signature { get; set; }
    }
}
