/*
 * Wraps a DeleteCounterMeasure in a special measure view model. The constructor passes the model
 * to the base, stores it in Model through SetValues and then sets "Löschenzähler" over the base
 * default caption. ToDataTransferObject gives back that same Model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Special {
    public class DeleteCounterMeasureVM : ASpecialMeasureVM,IConvertableViewModel<DeleteCounterMeasure> {
        public DeleteCounterMeasureVM(DeleteCounterMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Löschenzähler";
        }

        #region Implementation of IConvertableViewModel<out DeleteCounterMeasure>

        public DeleteCounterMeasure Model { get; set; }

        public void SetValues(DeleteCounterMeasure pModel) {
            // There is no null guard here, so a null model passes straight through to
            // ToDataTransferObject.
            Model = pModel;
        }

        public DeleteCounterMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
