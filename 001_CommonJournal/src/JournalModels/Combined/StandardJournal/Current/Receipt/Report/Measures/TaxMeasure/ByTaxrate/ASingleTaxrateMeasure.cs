/*
 * Abstract base for per-rate tax measures. MeasureList.TryPresumeTaxrate pairs gross, net and tax
 * entries by TaxID and overwrites their Rate, which GetSingleTaxrateMeasureByRate later compares.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public abstract class ASingleTaxrateMeasure : ATaxMeasure
    {
        public int TaxID { get; set; }
        public TaxrateType TaxClassification { get; set; } 
        public decimal Rate { get; set; }

        protected ASingleTaxrateMeasure(int pCounter, decimal pAmount,int pTaxID, decimal pRate,TaxrateType pType) : base(pCounter, pAmount)
        {
            TaxID = pTaxID;
            Rate = pRate;
            TaxClassification = pType;
        }
    }
}
