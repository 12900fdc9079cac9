/*
 * Wraps a GuestCounterMeasure in a special measure view model. The model goes to the base
 * constructor, is then stored by SetValues, and the caption is set to "Gastzähler", which replaces
 * the base default. ToDataTransferObject returns Model as currently held.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Special {
    public class GuestCounterMeasureVM : ASpecialMeasureVM,IConvertableViewModel<GuestCounterMeasure> {
        public GuestCounterMeasureVM(GuestCounterMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Gastzähler";
        }

        #region Implementation of IConvertableViewModel<out GuestCounterMeasure>

        public GuestCounterMeasure Model { get; set; }

        public void SetValues(GuestCounterMeasure pModel) {
            // The argument is stored as given, null included, and Model is also replaceable
            // through its public setter.
            Model = pModel;
        }

        public GuestCounterMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
