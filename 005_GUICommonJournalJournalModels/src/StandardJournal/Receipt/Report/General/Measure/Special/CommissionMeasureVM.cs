/*
 * Wraps a CommissionMeasure in a special measure view model that is visible only inside its
 * assembly. The constructor hands the model to the base class, stores it via SetValues and sets
 * the caption "Kommission", which overrides the base default. ToDataTransferObject returns the
 * stored Model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Special {
    internal class CommissionMeasureVM : ASpecialMeasureVM,IConvertableViewModel<CommissionMeasure> {
        public CommissionMeasureVM(CommissionMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Kommission";
        }

        #region Implementation of IConvertableViewModel<out CommissionMeasure>

        public CommissionMeasure Model { get; set; }

        public void SetValues(CommissionMeasure pModel) {
            // The argument is stored as given, so null is kept and later returned.
            Model = pModel;
        }

        public CommissionMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
