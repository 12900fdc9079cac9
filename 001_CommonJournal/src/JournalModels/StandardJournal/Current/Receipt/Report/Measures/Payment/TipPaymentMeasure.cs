/*
 * Cash payment measure with the fixed name "Trinkgeld"; both constructors reach the same base
 * call, with counter and amount defaulting to 0.
 */
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class TipPaymentMeasure : APaymentTypeMeasure
    {
        public TipPaymentMeasure() : this(0, 0) { }

        public TipPaymentMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, "Trinkgeld",CashFlowType.Cash) { }
    }
}
