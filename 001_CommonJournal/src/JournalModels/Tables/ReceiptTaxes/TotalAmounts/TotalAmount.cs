/*
 * Holds one set of total tax, net and gross amounts, together with the TaxRowOriginType value
 * stating how they were calculated.
 */
namespace Common_Journal.JournalModels.Tables.ReceiptTaxes.TotalAmounts
{
    /// <summary>
    /// [TotalAmount ]
    /// Date of creation: 27-Feb-2023
    /// </summary>
    public class TotalAmount
    {
        public TaxRowOriginType TotalAmountCalculatedBy { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal TotalNetAmount { get; set; }
        public decimal TotalGrossAmount { get; set; }
    }
}
