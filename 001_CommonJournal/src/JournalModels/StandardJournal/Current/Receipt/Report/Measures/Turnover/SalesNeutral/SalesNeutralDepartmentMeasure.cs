/*
 * Sales-neutral department measure; new SalesNeutralDepartmentMeasure() picks the parameterless
 * constructor, which calls the base with (0, 0) directly.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public class SalesNeutralDepartmentMeasure : ASalesNeutralMeasure
    {
        public SalesNeutralDepartmentMeasure() : base(0, 0) { }

        public SalesNeutralDepartmentMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
