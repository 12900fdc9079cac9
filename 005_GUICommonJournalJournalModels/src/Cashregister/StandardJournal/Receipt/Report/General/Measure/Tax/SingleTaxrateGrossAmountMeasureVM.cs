/*
 * Shows the gross amount for one tax rate and marks the caption with " Brutto" unless the rate is
 * zero. It keeps the model in its own typed Model property, which ToDataTransferObject returns.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;

using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax {
    public class SingleTaxrateGrossAmountMeasureVM : ASingleTaxrateMeasureVM, IConvertableViewModel<SingleTaxrateGrossAmountMeasure> {
        public SingleTaxrateGrossAmountMeasureVM(SingleTaxrateGrossAmountMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);

            // E.g. TaxID 1 at rate 19 gives "Steuer 1 Brutto", while rate 0 keeps "Steuer 1".
            if (Model.Rate != 0) Caption += " Brutto";
        }

        public new SingleTaxrateGrossAmountMeasure Model { get; set; }
        public new void SetValues(SingleTaxrateGrossAmountMeasure pModel) {
            Model = pModel;
        }
        public new SingleTaxrateGrossAmountMeasure ToDataTransferObject() {
            return Model;
        }
    }
}
