/*
 * Payment measure with a fixed name and CashFlowType.Cash, so
 * MeasureList.GetPaymentMeasureByType(CashFlowType.Cash) returns it only if no earlier cash
 * payment entry precedes it.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class TipPaymentMeasure : APaymentTypeMeasure
    {
        public TipPaymentMeasure() : this(0,0)
        {
            
        }

        public TipPaymentMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, "Trinkgeld", CashFlowType.Cash)
        {}
    }
}
