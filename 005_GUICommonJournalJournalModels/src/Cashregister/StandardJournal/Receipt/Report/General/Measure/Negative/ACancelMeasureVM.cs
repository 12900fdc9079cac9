using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Groups all cancellation kinds under negative turnover. It adds nothing beyond that and keeps
    /// the inherited "Negativer Umsatz" default caption.
    /// </summary>
    public abstract class ACancelMeasureVM : ANegativeTurnoverMeasureVM
    {
        protected ACancelMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
        }
    }
}
