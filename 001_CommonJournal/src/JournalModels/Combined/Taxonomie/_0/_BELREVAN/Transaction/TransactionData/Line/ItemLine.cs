using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    /// <summary>
    /// Artikel Zeile
    /// wird in eine TransaktionsZeile gelegt
    /// </summary>
    [Serializable]
    public class ItemLine : ATransactionLine
    {
        /// <summary>
        /// Declares its own external_invoice_number, which hides the base-class member of the same
        /// name. Which one is used depends on the static type of the reference.
        /// </summary>
        public Item item { get; set; }

        public int purchaser_agency_id { get; set; }
        public string external_invoice_number { get; set; }
    }
}
