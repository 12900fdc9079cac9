/*
 * Return measure counted as negative turnover. A call without arguments binds to the parameterless
 * constructor, giving counter 0 and amount 0.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return
{
    public class ReturnMeasure : ANegativeTurnoverMeasure
    {
        public ReturnMeasure() : base(0, decimal.Zero)
        {
        }

        public ReturnMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
        }
    }
}
