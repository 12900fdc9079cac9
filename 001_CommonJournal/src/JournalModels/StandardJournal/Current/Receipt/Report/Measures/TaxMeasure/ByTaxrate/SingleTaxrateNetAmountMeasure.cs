/*
 * Net-amount measure for one tax rate. The short overloads take the tax ID first, set the counter
 * to 0 and leave the rate at 0 unless given. For example, (1, 100m, 19m) yields counter 0, amount
 * 100, tax ID 1 and rate 19.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateNetAmountMeasure : ASingleTaxrateMeasure
    {

        public SingleTaxrateNetAmountMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate)
            : base(pCounter, pAmount, pTaxID, pRate) { }

        public SingleTaxrateNetAmountMeasure(int pTaxID) : this(0, 0, pTaxID, 0) { }

        public SingleTaxrateNetAmountMeasure(int pTaxID, decimal pAmount) : this(0, pAmount, pTaxID, 0) { }

        public SingleTaxrateNetAmountMeasure(int pTaxID, decimal pAmount, decimal pTaxrate) : this(0, pAmount, pTaxID, pTaxrate) { }

        public SingleTaxrateNetAmountMeasure() : this(0, 0, 0, 0) { }
    }
}
