/*
 * Abstract base for tax-related measures; it only forwards counter and amount to
 * AMeasureWithCounter.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure
{
    public abstract class ATaxMeasure : AMeasureWithCounter
    {
        protected ATaxMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}
    }
}
