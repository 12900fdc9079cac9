using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the returns measure, counted as negative turnover.
    /// </summary>
    public class ReturnMeasureVM : ANegativeTurnoverMeasureVM,
                                   IConvertableViewModel<ReturnMeasure>
    {
        public ReturnMeasureVM(ReturnMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the inherited "Negativer Umsatz" caption.
            Caption = "Rücknahmen";
        }

        public ReturnMeasure Model { get; set; }

        public void SetValues(ReturnMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public ReturnMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
