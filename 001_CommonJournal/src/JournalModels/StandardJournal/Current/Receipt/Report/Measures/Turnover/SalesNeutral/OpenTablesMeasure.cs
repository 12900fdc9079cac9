/*
 * Sales-neutral measure for open tables; the parameterless constructor chains to (0, 0), and the
 * other needs both values.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public class OpenTablesMeasure : ASalesNeutralMeasure
    {
        public OpenTablesMeasure() : this(0, 0) { }

        public OpenTablesMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount) { }
    }
}
