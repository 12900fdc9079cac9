using System;
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    /// <summary>
    /// Line carrying an item; purchaser_agency_id links to a purchaser agency of the register.
    /// </summary>
    [Serializable]
    public class ItemLine : ATransactionLine
    {
        public Item item { get; set; }
        public int purchaser_agency_id { get; set; }
        /// <summary>
        /// Hides the base property of the same name and stores its value there, so both references
        /// see the same value.
        /// </summary>
        public new string external_invoice_number { get => base.external_invoice_number; set => base.external_invoice_number = value; }
    }
}
