/*
 * Wraps a DepartmentTotalMeasure, stored as given, and shows it as "Warengruppen Total";
 * ToDataTransferObject returns that stored instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    public class DepartmentTotalMeasureVM : ATurnoverMeasureVM, IConvertableViewModel<DepartmentTotalMeasure>
    {
        #region Constructors

        public DepartmentTotalMeasureVM(DepartmentTotalMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Assigned after the base constructor, so it replaces the default "allgemeiner Umsatz"
            // set by ATurnoverMeasureVM; the text does not depend on the model, so the same label
            // appears for a null model.
            Caption = "Warengruppen Total";
        }

        #endregion

        #region Methods

        public DepartmentTotalMeasure Model { get; set; }

        public void SetValues(DepartmentTotalMeasure pModel)
        {
            Model = pModel;
        }

        public DepartmentTotalMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
