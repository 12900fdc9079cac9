/*
 * Adds an abstract sales level between the tax-rate measure base and the concrete sales measures.
 * It passes counter, amount, tax ID and rate through unchanged.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    /// <summary>
    /// Basisklas Steuermessdaten eben zu Verkäufen.
    /// </summary>
    public abstract class ASingleTaxrateSalesMeasure : ASingleTaxrateMeasure
    {
        protected ASingleTaxrateSalesMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate)
            : base(pCounter, pAmount, pTaxID, pRate)
        {
        }
    }
}
