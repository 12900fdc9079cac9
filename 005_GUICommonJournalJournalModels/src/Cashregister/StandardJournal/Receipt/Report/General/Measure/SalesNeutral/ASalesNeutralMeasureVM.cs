using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral
{
    /// <summary>
    /// Base class for measures that count toward no turnover. Each subclass sets its own caption
    /// afterwards.
    /// </summary>
    public abstract class ASalesNeutralMeasureVM : GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.AMeasureWithCounterVM
    {
        protected ASalesNeutralMeasureVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            // This is a default only. Derived constructors run after this line and may replace it.
            Caption = "Umsatzneutral";
        }
    }
}
