/*
 * Sales-neutral measure with no added state. A call with no arguments binds to the parameterless
 * constructor and yields zeros.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public class SalesNeutralDepartmentMeasure : ASalesNeutralMeasure
    {
        public SalesNeutralDepartmentMeasure() : base(0, 0)
        {
        }

        public SalesNeutralDepartmentMeasure(int pCounter=0, decimal pAmount=0) : base(pCounter, pAmount)
        {}
    }
}
