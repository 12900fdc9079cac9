using System;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    public class ItemLine : ATransactionLine
    {
        public Item item { get; set; }

        public int purchaser_agency_id { get; set; }


        /// <summary>
        /// Hides the base property of the same name, so the two can hold different values.
        /// </summary>
        public string external_invoice_number { get; set; }
    }
}
