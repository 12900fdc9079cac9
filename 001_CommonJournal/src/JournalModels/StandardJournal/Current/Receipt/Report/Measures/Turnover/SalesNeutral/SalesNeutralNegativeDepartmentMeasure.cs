/*
 * Negative sales-neutral department measure; new SalesNeutralNegativeDepartmentMeasure() picks the
 * parameterless constructor, which calls the base with (0, 0) directly.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral
{
    public class SalesNeutralNegativeDepartmentMeasure : ASalesNeutralMeasure
    {
        public SalesNeutralNegativeDepartmentMeasure() : base(0, 0) { }

        public SalesNeutralNegativeDepartmentMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount) { }
    }
}
