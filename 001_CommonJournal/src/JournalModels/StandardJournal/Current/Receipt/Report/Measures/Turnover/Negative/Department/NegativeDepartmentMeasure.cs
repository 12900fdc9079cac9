/*
 * Negative department turnover measure with counter and amount passed to ANegativeTurnoverMeasure;
 * it adds no members, only a distinct type.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Department
{
    public class NegativeDepartmentMeasure : ANegativeTurnoverMeasure
    {
        public NegativeDepartmentMeasure() : base(0, 0.0m)
        {
        }

        public NegativeDepartmentMeasure(int pCounter = 0, decimal pAmount = 0.0m) : base(pCounter, pAmount)
        {
        }
    }
}
