/*
 * Tax amount for one tax ID, with TaxrateType.Unknown. TryPresumeTaxrate passes the first match
 * per TaxID to the helper and overwrites its Rate.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateTaxAmountMeasure : ASingleTaxrateMeasure
    {
        public SingleTaxrateTaxAmountMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate) : base(pCounter,pAmount,pTaxID, pRate,TaxrateType.Unknown)
        {
        }

        public SingleTaxrateTaxAmountMeasure(int pTaxID) : this(0,0,pTaxID,0)
        {}

        /// <summary>
        /// Calls the base directly rather than chaining, with the same result: (2, 19m) gives TaxID
        /// 2, amount 19 and rate 0.
        /// </summary>
        public SingleTaxrateTaxAmountMeasure(int pTaxID,decimal pAmount) : base(0,pAmount, pTaxID, 0,TaxrateType.Unknown)
        {}

        public SingleTaxrateTaxAmountMeasure(int pTaxID , decimal pTaxAmount , decimal pRate) :this(0,pTaxAmount,pTaxID,pRate)
        {}

        public SingleTaxrateTaxAmountMeasure():this(0,0,0,0)
        {}
    }
}
