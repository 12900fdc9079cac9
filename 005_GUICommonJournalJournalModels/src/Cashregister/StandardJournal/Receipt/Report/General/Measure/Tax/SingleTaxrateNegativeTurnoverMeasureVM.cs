/*
 * Shows the negative turnover for one tax rate and appends " Negativ" to the inherited tax
 * caption. It stores the model in its own typed Model property for ToDataTransferObject.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;

using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax {
    public class SingleTaxrateNegativeTurnoverMeasureVM : ASingleTaxrateMeasureVM, IConvertableViewModel<SingleTaxrateNegativeTurnoverMeasure> {
        public SingleTaxrateNegativeTurnoverMeasureVM(SingleTaxrateNegativeTurnoverMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);

            // Always appended, e.g. TaxID 3 gives "Steuer 3 Negativ". A null model has already
            // failed in the base constructor's SetValues.
            Caption += " Negativ";
        }
        public new SingleTaxrateNegativeTurnoverMeasure Model { get; set; }
        public new void SetValues(SingleTaxrateNegativeTurnoverMeasure pModel) {
            Model = pModel;
        }

        public new SingleTaxrateNegativeTurnoverMeasure ToDataTransferObject() {
            return Model;
        }
    }
}
