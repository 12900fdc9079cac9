/*
 * Wraps a SalesNeutralNegativeDepartmentMeasure in a sales-neutral measure view model captioned
 * "Umsatzneutrale Warengruppen (negativ)". The model goes to the base constructor first and is
 * then stored in Model by SetValues. ToDataTransferObject returns Model as it stands, so any later
 * assignment to the public Model setter changes what is returned.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.SalesNeutral {
    public class SalesNeutralNegativeDepartmentMeasureVM : ASalesNeutralMeasureVM,IConvertableViewModel<SalesNeutralNegativeDepartmentMeasure> {
        public SalesNeutralNegativeDepartmentMeasureVM(SalesNeutralNegativeDepartmentMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Umsatzneutrale Warengruppen (negativ)";
        }

        #region Implementation of IConvertableViewModel<out SalesNeutralNegativeDepartmentMeasure>

        public SalesNeutralNegativeDepartmentMeasure Model { get; set; }

        public void SetValues(SalesNeutralNegativeDepartmentMeasure pModel) {
            // The argument is stored without a null check, so a null model stays null.
            Model = pModel;
        }

        public SalesNeutralNegativeDepartmentMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
