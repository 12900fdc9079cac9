/*
 * Drawer count report holding counts by currency and by payment type, a simple value input, and
 * the counted, expected and difference values of the drawer. Its expected currencies are the
 * ByCurrencies list itself.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport
{
    public class ActualDrawerStateReport : AReport
    {
        public CountableCurrencyList ByCurrencies { get; set; }
        public DrawerReportPaymentTypeList ByPaymentTypes { get; set; }
        public decimal SimpleValueInput { get; set; }
        public decimal CountedDrawerValue { get; set; }
        public decimal ExpectedDrawerValue { get; set; }
        public decimal Difference { get; set; }
        /// <summary>
        /// True when either the counted or the expected drawer value is nonzero.
        /// </summary>
        public override bool SalesDataExists()
        {
            return CountedDrawerValue != 0 || ExpectedDrawerValue != 0;
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            return ByCurrencies;
        }

        /// <summary>
        /// False when ByCurrencies is null; otherwise AnythingIsCounted on that list decides.
        /// </summary>
        public bool ContainsAnyCountedValues()
        {
            return ByCurrencies != null && ByCurrencies.AnythingIsCounted();
        }
    }
}
