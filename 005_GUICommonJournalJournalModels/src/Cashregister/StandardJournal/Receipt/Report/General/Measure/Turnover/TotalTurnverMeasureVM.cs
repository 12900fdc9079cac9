using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    /// <summary>
    /// Shows total turnover for any counter measure. It has no typed model and no conversion back
    /// to a data object.
    /// </summary>
    public class TotalTurnverMeasureVM : ATurnoverMeasureVM
    {
        public TotalTurnverMeasureVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            // The measure is passed only to the base class. This class sets nothing but the
            // caption.
            this.SetMeasureCaption("Gesamt-Umsatz");
        }
    }
}
