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

        // the sold item as the transaction lists it: quantity, name, up to six prices (one per
        // tax rate) and whether it is a discount or surcharge
        public String qnt { get; set; }
        public String name { get; set; }
        public String price1 { get; set; }
        public String price2 { get; set; }
        public String price3 { get; set; }
        public String price4 { get; set; }
        public String price5 { get; set; }
        public String price6 { get; set; }
        public Boolean discountSurcharge { get; set; }

    }
}
