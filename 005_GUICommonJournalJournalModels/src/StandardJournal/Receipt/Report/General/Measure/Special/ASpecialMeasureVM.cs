/*
 * Serves as the shared base for special measure view models built on counter-carrying measures. It
 * passes the model and owner to AMeasureWithCounterVM and sets a default caption.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Special {
    public abstract class ASpecialMeasureVM : AMeasureWithCounterVM {
        protected ASpecialMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            // Subclass constructors run after this one, so a caption they assign is the last value
            // set.
            Caption = "Spezielle Kennzahl";
        }
    }
}
