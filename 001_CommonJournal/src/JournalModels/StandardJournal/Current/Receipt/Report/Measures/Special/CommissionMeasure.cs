/*
 * Special commission measure; counter and amount have no defaults, so pass both or use the
 * parameterless form.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special
{
    public class CommissionMeasure : ASpecialMeasure
    {
        public CommissionMeasure() : base(0, 0) {}
        public CommissionMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount){}
    }
}
