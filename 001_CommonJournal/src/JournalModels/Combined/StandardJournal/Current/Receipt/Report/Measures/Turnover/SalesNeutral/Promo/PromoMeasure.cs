/*
 * Sales-neutral promotion measure, built either with counter 0 and amount 0 or from given values
 * through ASalesNeutralMeasure.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.Promo
{
    public class PromoMeasure : ASalesNeutralMeasure
    {
        public PromoMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        public PromoMeasure() : base(0, decimal.Zero)
        {
        }
    }
}
