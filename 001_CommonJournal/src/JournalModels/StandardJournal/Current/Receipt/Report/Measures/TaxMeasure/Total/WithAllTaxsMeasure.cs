/*
 * Tax total measure; the parameterless constructor calls the base with (0, 0) directly and sets
 * nothing else.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total
{
    public class WithAllTaxsMeasure : ATaxMeasure
    {
        public WithAllTaxsMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount) { }

        public WithAllTaxsMeasure() : base(0, 0) { }
    }
}
