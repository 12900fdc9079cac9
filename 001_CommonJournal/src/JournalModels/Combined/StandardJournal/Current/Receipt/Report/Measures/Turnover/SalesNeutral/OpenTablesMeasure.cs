/*
 * Sales-neutral measure without extra fields; the parameterless form chains with zero counter and
 * amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public class OpenTablesMeasure : ASalesNeutralMeasure
    {
        public OpenTablesMeasure() : this(0, 0)
        {
        }

        public OpenTablesMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {}
    }
}
