/*
 * Wraps an OpenTablesMeasure in a sales-neutral measure view model with the caption "Offene
 * Tische". Both SetValues and ToDataTransferObject guard against null. SetValues swaps a null
 * argument for a new OpenTablesMeasure, and ToDataTransferObject creates one if Model was cleared
 * through its public setter. As a result, the returned model is never null.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.SalesNeutral {
    public class OpenTablesMeasureVM : ASalesNeutralMeasureVM,IConvertableViewModel<OpenTablesMeasure> {
        public OpenTablesMeasureVM(OpenTablesMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            SetMeasureCaption("Offene Tische");
        }

        #region Implementation of IConvertableViewModel<out OpenTablesMeasure>

        public OpenTablesMeasure Model { get; set; }

        public void SetValues(OpenTablesMeasure pModel) {
            // A null here yields an empty OpenTablesMeasure rather than a null Model.
            if (pModel == null) {
                pModel = new OpenTablesMeasure();
            }
            Model = pModel;
        }

        public OpenTablesMeasure ToDataTransferObject() {
            // This covers Model being set to null after construction. The new instance is kept in
            // Model, so repeated calls return the same object.
            if (Model == null) {
                Model = new OpenTablesMeasure();
            }

            return Model;
        }

        #endregion
    }
}
