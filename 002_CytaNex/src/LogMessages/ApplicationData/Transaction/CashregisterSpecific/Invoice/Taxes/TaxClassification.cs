/*
 * Tax classification for invoice entries, where an unset value reads as Unknown.
 */
namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes
{
    public enum TaxClassification
    {
        Unknown = 0,
        Standard = 1,
        Lowered = 2,
        AverageOther = 3,
        Average = 4,
        NotTaxable = 5,
        Taxfree = 6,
        TaxrateNotDeterminable = 7,
        Individual = 8
    }
}
