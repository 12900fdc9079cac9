using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Base class for measures that reduce turnover. Subclasses that set no caption keep the
    /// default set here.
    /// </summary>
    public abstract class ANegativeTurnoverMeasureVM : GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.AMeasureWithCounterVM
    {
        protected ANegativeTurnoverMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            // Default caption only. Derived constructors run after this line and may replace it.
            Caption = "Negativer Umsatz";
        }
    }
}
