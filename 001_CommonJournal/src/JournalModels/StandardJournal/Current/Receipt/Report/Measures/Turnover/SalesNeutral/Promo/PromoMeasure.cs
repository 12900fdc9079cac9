/*
 * Sales-neutral measure for promotions. The parameterless constructor starts counter and amount at
 * zero; the other forwards both to the base.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.Promo
{
    public  class PromoMeasure :ASalesNeutralMeasure
    {

        public PromoMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }

        public PromoMeasure():base(0, 0)
        {
            
        }
    }
}
