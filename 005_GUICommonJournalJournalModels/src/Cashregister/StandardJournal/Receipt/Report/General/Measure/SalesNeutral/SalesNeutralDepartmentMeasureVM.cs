using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral
{
    /// <summary>
    /// Wraps the measure for sales-neutral departments.
    /// </summary>
    public class SalesNeutralDepartmentMeasureVM : ASalesNeutralMeasureVM,
                                                   IConvertableViewModel<SalesNeutralDepartmentMeasure>
    {
        public SalesNeutralDepartmentMeasureVM(SalesNeutralDepartmentMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the "Umsatzneutral" caption set by the base constructor.
            Caption = "Umsatzneutrale Warengruppen";
        }

        public SalesNeutralDepartmentMeasure Model { get; set; }

        public void SetValues(SalesNeutralDepartmentMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself. Null is passed through unchanged, because SetValues
        /// does not replace it.
        /// </summary>
        public SalesNeutralDepartmentMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
