/*
 * Wraps a NoSaleMeasure in a special measure view model with the caption "Kein Verkauf", which is
 * assigned after the base constructor sets its default. SetValues stores the model, and
 * ToDataTransferObject returns it.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Special {
    public class NoSaleMeasureVM : ASpecialMeasureVM,IConvertableViewModel<NoSaleMeasure> {
        public NoSaleMeasureVM(NoSaleMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Kein Verkauf";
        }

        #region Implementation of IConvertableViewModel<out NoSaleMeasure>

        public NoSaleMeasure Model { get; set; }

        public void SetValues(NoSaleMeasure pModel) {
            // A null model is accepted and stored, so ToDataTransferObject can return null.
            Model = pModel;
        }

        public NoSaleMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
