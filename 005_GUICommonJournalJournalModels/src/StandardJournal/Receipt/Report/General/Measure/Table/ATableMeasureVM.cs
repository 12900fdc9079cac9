/*
 * Serves as the abstract base for table measure view models built on counter-carrying measures. It
 * forwards the model and owner to AMeasureWithCounterVM and assigns the default caption
 * "Tischkennzahl", which any subclass constructor can then overwrite.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Table {
    public abstract class ATableMeasureVM : AMeasureWithCounterVM {
        protected ATableMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            Caption = "Tischkennzahl";
        }
    }
}
