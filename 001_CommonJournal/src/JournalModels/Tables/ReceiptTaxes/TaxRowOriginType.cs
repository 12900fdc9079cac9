/*
 * Tax row origins numbered from zero; PositionTax is the default, and Unknown is 6.
 */
namespace Common_Journal.JournalModels.Tables.ReceiptTaxes
{
    public enum TaxRowOriginType
    {
        PositionTax, ReceiptTax, ExpectedTaxesFinancialReportZ1, OtherReport, ChargeDiscountTaxAdjustment, SalesClearTaxAdjustment, Unknown
    }
}
