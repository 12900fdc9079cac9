using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Department;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the negative department bookings measure.
    /// </summary>
    public class NegativeDepartmentMeasureVM : ANegativeTurnoverMeasureVM,
                                               IConvertableViewModel<NegativeDepartmentMeasure>
    {
        public NegativeDepartmentMeasureVM(NegativeDepartmentMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the inherited "Negativer Umsatz" caption.
            Caption = "Negative Warengruppen-Buchungen";
        }

        public NegativeDepartmentMeasure Model { get; set; }

        public void SetValues(NegativeDepartmentMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public NegativeDepartmentMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
