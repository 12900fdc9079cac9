/*
 * The only single-rate measure shown whose TaxrateType is chosen by the caller. The parameterless
 * form gives zeros and TaxrateType.Unknown.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    public class SingleTaxrateSalesAmountMeasure : ASingleTaxrateSalesMeasure
    {
        public SingleTaxrateSalesAmountMeasure(int pCounter, decimal pAmount,int pTaxID,decimal pRate,TaxrateType pType) : base(pCounter, pAmount, pTaxID, pRate,pType)
        {}

        public SingleTaxrateSalesAmountMeasure():base(0,0,0,0,TaxrateType.Unknown)
        {}
    }
}
