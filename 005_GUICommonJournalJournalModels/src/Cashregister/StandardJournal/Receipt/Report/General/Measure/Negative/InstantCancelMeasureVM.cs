using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the instant-cancellation measure, which is one kind of cancellation.
    /// </summary>
    public class InstantCancelMeasureVM : ACancelMeasureVM,
                                          IConvertableViewModel<InstantCancelMeasure>
    {
        public InstantCancelMeasureVM(InstantCancelMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Runs after the base chain has set "Negativer Umsatz", so this is the last caption
            // step.
            SetCaption("Sofort-Storno");
        }

        public InstantCancelMeasure Model { get; set; }

        public void SetValues(InstantCancelMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public InstantCancelMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
