/*
 * Wraps a SalesNeutralDepartmentMeasure in a sales-neutral measure view model. The constructor
 * first lets the base class take the model and owner, then stores the model in Model through
 * SetValues and assigns the caption "Umsatzneutrale Warengruppen". ToDataTransferObject hands back
 * the current Model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.SalesNeutral {
    public class SalesNeutralDepartmentMeasureVM : ASalesNeutralMeasureVM,IConvertableViewModel<SalesNeutralDepartmentMeasure> {
        public SalesNeutralDepartmentMeasureVM(SalesNeutralDepartmentMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Umsatzneutrale Warengruppen";
        }

        #region Implementation of IConvertableViewModel<out SalesNeutralDepartmentMeasure>

        public SalesNeutralDepartmentMeasure Model { get; set; }

        public void SetValues(SalesNeutralDepartmentMeasure pModel) {
            // There is no null check here, unlike OpenTablesMeasureVM, so Model and the returned
            // transfer object may be null.
            Model = pModel;
        }

        public SalesNeutralDepartmentMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
