/*
 * Sales-neutral measure with no own state; the parameterless constructor chains to the main one
 * with zeros.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public class ForclyClosedTablesMeasure : ASalesNeutralMeasure
    {
        public ForclyClosedTablesMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}

        public ForclyClosedTablesMeasure() : this(0, 0)
        {
        }
    }
}
