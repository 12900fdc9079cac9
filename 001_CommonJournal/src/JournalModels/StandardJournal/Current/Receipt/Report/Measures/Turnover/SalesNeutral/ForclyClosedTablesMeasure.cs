/*
 * Sales-neutral measure; the parameterless constructor chains to (0, 0), while the other one needs
 * both counter and amount.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public class ForclyClosedTablesMeasure : ASalesNeutralMeasure
    {
        public ForclyClosedTablesMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount) { }

        public ForclyClosedTablesMeasure() : this(0, 0) { }
    }
}
