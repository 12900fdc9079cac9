/*
 * Abstract table measure that derives directly from AMeasureWithCounter, not from
 * ASalesNeutralMeasure like the sales-neutral measures.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.Table
{
    public abstract class ATableMeasure : AMeasureWithCounter
    {
        protected ATableMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount) { }
    }
}
