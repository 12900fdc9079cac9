/*
 * Wraps a RoundingDifferenceMeasure in a special measure view model. The base constructor receives
 * the model first, then SetValues stores it in Model, and the caption "Rundungsdifferenz" replaces
 * the base default. ToDataTransferObject returns Model unchanged.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Special {
    public class RoundingDifferenceMeasureVM : ASpecialMeasureVM,IConvertableViewModel<RoundingDifferenceMeasure> {
        public RoundingDifferenceMeasureVM(RoundingDifferenceMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Rundungsdifferenz";
        }

        #region Implementation of IConvertableViewModel<out RoundingDifferenceMeasure>

        public RoundingDifferenceMeasure Model { get; set; }

        public void SetValues(RoundingDifferenceMeasure pModel) {
            // Model is only set by this method and the public setter, and neither applies a null
            // check.
            Model = pModel;
        }

        public RoundingDifferenceMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
