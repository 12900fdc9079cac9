using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.SalesNeutral
{
    /// <summary>
    /// Wraps the measure for sales-neutral departments with negative amounts.
    /// </summary>
    public class SalesNeutralNegativeDepartmentMeasureVM : ASalesNeutralMeasureVM,
                                                           IConvertableViewModel<SalesNeutralNegativeDepartmentMeasure>
    {
        public SalesNeutralNegativeDepartmentMeasureVM(SalesNeutralNegativeDepartmentMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the "Umsatzneutral" caption set by the base constructor.
            Caption = "Umsatzneutrale Warengruppen (negativ)";
        }

        public SalesNeutralNegativeDepartmentMeasure Model { get; set; }

        public void SetValues(SalesNeutralNegativeDepartmentMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself. Null is passed through unchanged, because SetValues
        /// does not replace it.
        /// </summary>
        public SalesNeutralNegativeDepartmentMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
