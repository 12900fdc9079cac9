/*
 * One payment type's line in a drawer report, with expected, counted and difference amounts.
 * ToString prints only the type and its expected total.
 */
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport
{
    public class DrawerReportPaymentType
    {
        public CashFlowType PaymentType { get; set; }
        public decimal Expected { get; set; }
        public decimal Counted { get; set; }
        public decimal Difference { get; set; }
        public string IndividualPaymentTypeName { get; set; }

        public override string ToString()
        {
            var str = PaymentType + " Total: " + Expected;
            return str;
        }
    }
}
