/*
 * Abstract base for payment measures that stores a per-type display name and a CashFlowType
 * alongside the counter and amount. The counter and amount go to AMeasureWithCounter, and the name
 * and type stay settable after construction.
 */
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public abstract class APaymentTypeMeasure : AMeasureWithCounter
    {
        public string IndividualPaymentTypeName { get; set; }

        public CashFlowType CashflowType { get; set; }

        protected APaymentTypeMeasure(int pCounter, decimal pAmount, string pIndividualName, CashFlowType pType)
            : base(pCounter, pAmount)
        {
            IndividualPaymentTypeName = pIndividualName;
            CashflowType = pType;
        }
    }
}
