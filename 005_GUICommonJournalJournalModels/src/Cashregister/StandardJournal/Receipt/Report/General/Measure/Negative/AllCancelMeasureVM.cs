using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the measure that sums all cancellations.
    /// </summary>
    public class AllCancelMeasureVM : ACancelMeasureVM,
                                        IConvertableViewModel<AllCancelMeasure>
    {
        public AllCancelMeasureVM(AllCancelMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the inherited "Negativer Umsatz" caption.
            Caption = "Alle Stornos";
        }

        public AllCancelMeasure Model { get; set; }

        public void SetValues(AllCancelMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public AllCancelMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
