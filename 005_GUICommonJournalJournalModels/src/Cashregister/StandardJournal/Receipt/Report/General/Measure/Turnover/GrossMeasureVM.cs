using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    /// <summary>
    /// Wraps the gross turnover measure.
    /// </summary>
    public class GrossMeasureVM : ATurnoverMeasureVM,
                                  IConvertableViewModel<GrossMeasure>
    {
        public GrossMeasureVM(GrossMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Assigning here replaces any caption the base constructor set.
            Caption = "Brutto";
        }

        public GrossMeasure Model { get; set; }

        public void SetValues(GrossMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public GrossMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
