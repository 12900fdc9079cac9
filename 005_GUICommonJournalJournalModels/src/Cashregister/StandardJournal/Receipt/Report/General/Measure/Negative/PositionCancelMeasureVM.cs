using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the measure for cancelled single positions.
    /// </summary>
    public class PositionCancelMeasureVM : ACancelMeasureVM,
                                           IConvertableViewModel<PositionCancelMeasure>
    {
        public PositionCancelMeasureVM(PositionCancelMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the inherited "Negativer Umsatz" caption.
            Caption = "Positions-Storno";
        }

        public PositionCancelMeasure Model { get; set; }

        public void SetValues(PositionCancelMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public PositionCancelMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
