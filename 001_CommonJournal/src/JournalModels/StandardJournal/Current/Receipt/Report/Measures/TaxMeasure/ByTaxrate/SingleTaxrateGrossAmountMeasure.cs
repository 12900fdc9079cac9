/*
 * Gross-amount measure for one tax rate, keyed by tax ID and rate. The short overloads put the tax
 * ID first, set the counter to 0 and leave the rate at 0 unless given. For example, (3, 119m, 19m)
 * yields counter 0, amount 119, tax ID 3 and rate 19.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateGrossAmountMeasure : ASingleTaxrateMeasure
    {
        public SingleTaxrateGrossAmountMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate)
            : base(pCounter, pAmount, pTaxID, pRate) { }

        public SingleTaxrateGrossAmountMeasure(int pTaxID) : this(0, 0, pTaxID, 0) { }

        public SingleTaxrateGrossAmountMeasure(int pTaxID, decimal pAmount) : this(0, pAmount, pTaxID, 0) { }

        public SingleTaxrateGrossAmountMeasure(int pTaxID, decimal pAmount, decimal pRate) : this(0, pAmount, pTaxID, pRate) { }

        public SingleTaxrateGrossAmountMeasure() : this(0, 0, 0, 0) { }
    }
}
