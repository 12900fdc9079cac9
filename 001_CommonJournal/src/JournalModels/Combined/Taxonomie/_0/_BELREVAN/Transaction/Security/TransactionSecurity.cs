/*
 * Holds per-transaction security data: a type, an operator, TP ids, a hash of the transaction
 * items, a transaction sequence number and a signature.
 */
using System.Runtime.Serialization;
using System.Security.Principal;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Security;
using Common_Journal.SimpleSerializer.Attributes;
using Common_Journal.SimpleSerializer.Converter;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Security
{
    public class TransactionSecurity
    {
        #region Propertys
        [XmlIgnore]
        [IgnoreDataMember]
        public SecurityType TypeAsEnum { get; set; }
        /// <summary>
        /// Exposes TypeAsEnum by name. With no setter, data read back cannot restore the enum
        /// through this string.
        /// </summary>
        public string type { get {
            return TypeAsEnum.ToString();
                } }
        public string tim_operator { get; set; }

        public string tim_tp_id_no { get; set; }
        public string tim_tp_id { get; set; }

        public string tim_hash_transaction_items { get; set; }
        public long tim_seq_no_transaction { get; set; }
        public string tim_signatur { get; set; }

        #endregion
    }
}
