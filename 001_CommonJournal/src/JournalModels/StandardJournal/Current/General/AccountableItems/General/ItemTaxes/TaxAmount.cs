/*
 * Tax share of one item, given as rate, rate type, and gross, net and tax values. The only
 * constructor copies every field from another instance and leaves all fields at their defaults
 * when given null, so passing null yields an empty amount.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.General.ItemTaxes
{
    public class TaxAmount
    {
        public int ID { get; set; }
        public decimal Rate { get; set; }
        public TaxrateType TaxrateType { get; set; }
        public decimal GrossValue { get; set; }
        public decimal NetValue { get; set; }
        public decimal TaxValue { get; set; }

        public TaxAmount(TaxAmount pTaxAmount)
        {
            if (pTaxAmount == null) return;
            this.ID = pTaxAmount.ID;
            this.Rate = pTaxAmount.Rate;
            this.TaxrateType = pTaxAmount.TaxrateType;
            this.GrossValue = pTaxAmount.GrossValue;
            this.NetValue = pTaxAmount.NetValue;
            this.TaxValue = pTaxAmount.TaxValue;
        }
    }
}
