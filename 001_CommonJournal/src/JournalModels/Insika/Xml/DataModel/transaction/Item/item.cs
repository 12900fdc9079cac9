using System;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel.transaction.Item
{
    /// <summary>
    /// Amount and rate are strings, so "-" can stand in place of a value as the comments describe.
    /// </summary>
    public class item
    {
        /// <summary>
        /// enthält eine Artikel-ID, die im Journal und in der Datenbestimmung DEP? verwendet wird
        /// </summary>
        public String itemId { get; set; }
        /// <summary>
        /// die ventuell innerhalb der Komponente ermittelten Mehrwertsteuersätze bei der ersten Verwendung dieses Feldes auf "-" zurücksetzen
        /// </summary>
        public String vatRate { get; set; }
        /// <summary>
        /// die während des Tags innerhalb der Komponente ermittelten Mehrwertsteuersätze bei der ersten Verwendung dieses Feldes auf "-" zurücksetzen
        /// </summary>
        public String amount { get; set; }
        /// <summary>
        /// maximale nzahl der Mehrwertsteuersätze innerhalb einer Transaktion
        /// </summary>
        public Boolean overflow { get; set; }

    }
}
