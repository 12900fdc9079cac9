/*
 * Sets the caption "Steuerkennzahl" after the counter-measure base setup, as a default that tax
 * measure subclasses may replace or extend.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;

using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax {
    public abstract class ATaxMeasureVM : AMeasureWithCounterVM {
        protected ATaxMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            Caption = "Steuerkennzahl";
        }
    }
}
