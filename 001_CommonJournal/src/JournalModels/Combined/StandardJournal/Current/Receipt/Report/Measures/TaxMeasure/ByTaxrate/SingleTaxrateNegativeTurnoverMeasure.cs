/*
 * Negative turnover amount for one tax ID, with TaxrateType.Unknown. TryPresumeTaxrate never pairs
 * it, so its Rate stays as constructed, and GetSingleTaxrateMeasureByRate compares against that
 * value.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateNegativeTurnoverMeasure : ASingleTaxrateMeasure
    {
        public SingleTaxrateNegativeTurnoverMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate) : base(pCounter, pAmount, pTaxID, pRate,TaxrateType.Unknown)
        {
        }

        public SingleTaxrateNegativeTurnoverMeasure(int pTaxID, decimal pAmount) :this(0,pAmount,pTaxID,0)
        {}

        public SingleTaxrateNegativeTurnoverMeasure(int pTaxID,decimal pAmount,decimal pRate) : this(0,pAmount,pTaxID,pRate)
        {}

        public SingleTaxrateNegativeTurnoverMeasure():this(0,0,0,0)
        {}
    }
}
