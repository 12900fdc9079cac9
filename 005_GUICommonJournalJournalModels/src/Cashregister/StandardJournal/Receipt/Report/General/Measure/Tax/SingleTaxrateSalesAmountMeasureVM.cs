/*
 * Names a single-rate sales measure by rate and tax ID, set after the base caption. E.g. rate 19
 * and TaxID 1 give "Verk. Steuer 19 (1)".
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;

using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax {
    public class SingleTaxrateSalesAmountMeasureVM : ASingleTaxrateMeasureVM {
        public SingleTaxrateSalesAmountMeasureVM(ASingleTaxrateMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetMeasureCaption("Verk. Steuer " + Model.Rate.ToString() + " (" + Model.TaxID.ToString() + ")");
        }
    }
}
