/*
 * Wraps a DrawbackMeasure model in a payin/payout measure view model owned by a report view model,
 * and returns that model unchanged as its transfer object. The constructor hands the model to the
 * base class, then stores it through SetValues and sets the caption "Rückgeld".
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PayinPayout {
    public class DrawbackMeasureVM : APayinPayoutMeasureVM,IConvertableViewModel<DrawbackMeasure> {
        public DrawbackMeasureVM(DrawbackMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            // Model is still null while the base constructor runs, because SetValues is only
            // reached after the base constructor returns.
            SetValues(pModel);
            SetMeasureCaption("Rückgeld");
        }

        #region Implementation of IConvertableViewModel<out DrawbackMeasure>

        public DrawbackMeasure Model { get; set; }

        public void SetValues(DrawbackMeasure pModel) {
            // A null argument is replaced by a new empty DrawbackMeasure, so Model is not null
            // after SetValues.
            if (pModel == null) {
                pModel = new DrawbackMeasure();
            }
            Model = pModel;
        }

        public DrawbackMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
