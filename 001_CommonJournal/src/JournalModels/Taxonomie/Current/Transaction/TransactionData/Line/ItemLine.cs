using System;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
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
