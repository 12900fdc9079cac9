/*
 * Wraps a PowerOnOffCounterMeasure in a special measure view model. The constructor passes the
 * model to the base, stores it through SetValues and overwrites the base caption with "Strom an /
 * aus". ToDataTransferObject returns the model currently held in Model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.Special {
    public class PowerOnOffMeasureVM : ASpecialMeasureVM,IConvertableViewModel<PowerOnOffCounterMeasure> {
        public PowerOnOffMeasureVM(PowerOnOffCounterMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            Caption = "Strom an / aus";
        }

        #region Implementation of IConvertableViewModel<out PowerOnOffCounterMeasure>

        public PowerOnOffCounterMeasure Model { get; set; }

        public void SetValues(PowerOnOffCounterMeasure pModel) {
            // The argument is stored without a null check, so whatever is passed, null included,
            // is what ToDataTransferObject returns.
            Model = pModel;
        }

        public PowerOnOffCounterMeasure ToDataTransferObject() {
            return Model;
        }

        #endregion
    }
}
