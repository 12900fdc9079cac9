/*
 * Abstract base for sales-neutral measures; it only forwards counter and amount to
 * AMeasureWithCounter.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public abstract class ASalesNeutralMeasure : AMeasureWithCounter
    {
        protected ASalesNeutralMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}
    }
}
