/*
 * Intermediate abstract base that, unlike the sibling single-rate measures, passes a caller-chosen
 * TaxrateType through instead of fixing it to Unknown.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public abstract class ASingleTaxrateSalesMeasure : ASingleTaxrateMeasure
    {
        protected ASingleTaxrateSalesMeasure(int pCounter, decimal pAmount,int pTaxID, decimal pRate,TaxrateType pType) : base(pCounter, pAmount,pTaxID,pRate,pType)
        {
        }
    }
}
