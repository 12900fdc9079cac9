/*
 * Wraps a PayinMeasure in a payin/payout measure view model. The constructor passes the model to
 * the base class, stores it through SetValues and assigns the caption "Einzahlung".
 * ToDataTransferObject returns whatever Model holds at that moment.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.PayinPayout {
    public class PayinMeasureVM : APayinPayoutMeasureVM,IConvertableViewModel<PayinMeasure> {
        public PayinMeasureVM(PayinMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Einzahlung";
        }

        #region Implementation of IConvertableViewModel<out PayinMeasure>

        public PayinMeasure Model { get; set; }

        public void SetValues(PayinMeasure pModel) {
            // The argument is stored as given, null included, so a null model later comes back as
            // null from ToDataTransferObject.
            Model = pModel;
        }

        public PayinMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
