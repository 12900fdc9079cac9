using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    /// <summary>
    /// Internal to this assembly, unlike its sibling view models.
    /// </summary>
    class AdjustedTotalMeasureVM : ATurnoverMeasureVM,
                                   IConvertableViewModel<AdjustedTotalMeasure>
    {
        public AdjustedTotalMeasureVM(AdjustedTotalMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Runs after the base constructor, so this is the last caption step.
            SetMeasureCaption("Bereinigtes Total");
        }

        public AdjustedTotalMeasure Model { get; set; }

        public void SetValues(AdjustedTotalMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public AdjustedTotalMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
