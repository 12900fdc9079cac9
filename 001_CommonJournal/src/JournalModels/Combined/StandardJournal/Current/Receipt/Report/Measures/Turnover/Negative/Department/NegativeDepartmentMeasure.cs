/*
 * Negative turnover measure for departments. A call without arguments binds to the parameterless
 * constructor, and either way the result is counter 0 and amount 0.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Department
{
    public class NegativeDepartmentMeasure : ANegativeTurnoverMeasure
    {
        public NegativeDepartmentMeasure() : base(0, decimal.Zero)
        {
        }

        public NegativeDepartmentMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
