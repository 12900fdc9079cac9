/*
 * Net amount for one tax ID, with TaxrateType.Unknown. In MeasureList.TryPresumeTaxrate only the
 * first net entry per TaxID feeds the helper and receives the computed rate.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateNetAmountMeasure : ASingleTaxrateMeasure
    {
        public SingleTaxrateNetAmountMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate) : base(pCounter, pAmount, pTaxID, pRate,TaxrateType.Unknown)
        {
        }

        public SingleTaxrateNetAmountMeasure(int pTaxID) : this(0,0,pTaxID, 0)
        {}

        /// <summary>
        /// TaxID comes before the amount here, the reverse of the full constructor's order.
        /// </summary>
        public SingleTaxrateNetAmountMeasure(int pTaxID,decimal pAmount) : this(0,pAmount,pTaxID,0)
        {}

        public SingleTaxrateNetAmountMeasure(int pTaxID,decimal pAmount,decimal pTaxrate):this(0,pAmount,pTaxID,pTaxrate)
        {}

        public SingleTaxrateNetAmountMeasure():this(0,0,0,0)
        {}
    }
}
