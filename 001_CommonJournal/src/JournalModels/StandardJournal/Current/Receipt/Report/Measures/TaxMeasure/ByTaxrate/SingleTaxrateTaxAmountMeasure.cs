/*
 * Tax-amount measure for one tax rate. The short overloads take the tax ID first, set the counter
 * to 0 and leave the rate at 0 unless given. For example, (1, 19m, 19m) yields counter 0, amount
 * 19, tax ID 1 and rate 19.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateTaxAmountMeasure : ASingleTaxrateMeasure
    {
        public SingleTaxrateTaxAmountMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate)
            : base(pCounter, pAmount, pTaxID, pRate) { }

        public SingleTaxrateTaxAmountMeasure(int pTaxID) : this(0, 0, pTaxID, 0) { }

        public SingleTaxrateTaxAmountMeasure(int pTaxID, decimal pAmount) : this(0, pAmount, pTaxID, 0) { }

        public SingleTaxrateTaxAmountMeasure(int pTaxID, decimal pTaxAmount, decimal pRate) : this(0, pTaxAmount, pTaxID, pRate) { }

        public SingleTaxrateTaxAmountMeasure() : this(0, 0, 0, 0) { }
    }
}
