/*
 * Negative-turnover measure for one tax rate; unlike its siblings it has no overload taking only a
 * tax ID. The short overloads take the tax ID first and set the counter to 0, so (2, -10m) gives
 * amount -10, tax ID 2 and rate 0.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateNegativeTurnoverMeasure : ASingleTaxrateMeasure
    {
        public SingleTaxrateNegativeTurnoverMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate)
            : base(pCounter, pAmount, pTaxID, pRate) { }

        public SingleTaxrateNegativeTurnoverMeasure(int pTaxID, decimal pAmount) : this(0, pAmount, pTaxID, 0) { }

        public SingleTaxrateNegativeTurnoverMeasure(int pTaxID, decimal pAmount, decimal pRate) : this(0, pAmount, pTaxID, pRate) { }

        public SingleTaxrateNegativeTurnoverMeasure() : this(0, 0, 0, 0) { }
    }
}
