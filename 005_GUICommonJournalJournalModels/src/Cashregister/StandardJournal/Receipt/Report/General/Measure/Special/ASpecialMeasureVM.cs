/*
 * Base for special measure view models. It only sets the caption, after the counter measure base
 * constructor has run, so this caption is the one kept.
 */
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Special
{
    public abstract class ASpecialMeasureVM : AMeasureWithCounterVM
    {
        protected ASpecialMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            Caption = "Spezielle Kennzahl";
        }
    }
}
