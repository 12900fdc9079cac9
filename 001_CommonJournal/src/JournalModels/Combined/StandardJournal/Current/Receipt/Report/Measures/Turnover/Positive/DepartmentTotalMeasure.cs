/*
 * Department total measure, built either with counter 0 and amount 0 or from a given counter and
 * amount.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class DepartmentTotalMeasure : APositiveTurnoverMeasure
    {
        public DepartmentTotalMeasure() : base(0, decimal.Zero)
        {
        }

        public DepartmentTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
