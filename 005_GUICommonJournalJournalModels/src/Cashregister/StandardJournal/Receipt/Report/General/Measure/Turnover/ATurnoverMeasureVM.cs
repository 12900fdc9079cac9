/*
 * Abstract base for turnover measures that sets the default caption "allgemeiner Umsatz"; derived
 * constructors run afterwards and replace it with their own label, either through Caption or
 * through SetMeasureCaption.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    public abstract class ATurnoverMeasureVM : AMeasureWithCounterVM
    {
        #region Constructors

        protected ATurnoverMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetCaption("allgemeiner Umsatz");
        }

        #endregion
    }
}
