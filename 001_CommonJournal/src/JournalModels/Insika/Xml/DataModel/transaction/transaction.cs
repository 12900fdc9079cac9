using Common_Journal.JournalModels.Insika.Xml.DataModel.general;
using Common_Journal.JournalModels.Insika.Xml.DataModel.transaction.Item;
using System;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel.transaction
{
    /// <summary>
    /// beeinhaltet Transaktionen zu den enthaltenen Sold Spendings sowie Vouchers, die für die Satzart 01 erforderlich sind.
    /// </summary>
    public class transaction : AInsikaNode
    {
        /// <summary>
        /// die Kellner-Nummer wird übergeben
        /// </summary>
        public String operatorId { get; set; }
        /// <summary>
        /// drei Großbuchstaben nach ISO-Code
        /// </summary>
        public string currency { get; set; }

        /// <summary>
        /// Die Liste der verkauften Artikel
        /// </summary>
        public itemList itemList { get; set; }
        /// <summary>
        /// Gesamtheit Items mit ID, Gesamtbetrag, Steuersatz
        /// </summary>
        public String hashTransactionItems { get; set; }
        /// <summary>
        /// Vollständige, kontinuierliche Nummerierung der Transaktionen
        /// </summary>
        public String seqNoTransaction { get; set; }
    }
}
