/*
 * Groups tax, net and gross totals together with the origin type by which they were calculated.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes.TotalAmounts
{
    public class TotalAmount
    {
        public TaxRowOriginType TotalAmountCalculatedBy { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal TotalNetAmount { get; set; }
        public decimal TotalGrossAmount { get; set; }
    }
}
