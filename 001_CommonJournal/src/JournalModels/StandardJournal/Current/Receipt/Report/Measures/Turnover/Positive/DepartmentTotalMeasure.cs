/*
 * Positive turnover measure for department totals; both constructors call the base directly, the
 * parameterless one with (0, 0).
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    public class DepartmentTotalMeasure : APositiveTurnoverMeasure
    {
        public DepartmentTotalMeasure() : base(0, 0)
        {
        }

        public DepartmentTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount) { }
    }
}
