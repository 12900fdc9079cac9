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
        /// name and stores its value there, so both references see the same value.
        /// </summary>
        public Item item { get; set; }

        public int purchaser_agency_id { get; set; }
        public new string external_invoice_number { get => base.external_invoice_number; set => base.external_invoice_number = value; }
    }
}
