/*
 * Measure view model that adds a position counter and a receipt counter to the measure, both
 * copied from the model. Each counter raises a property change on every set.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General {
    /// <summary>
    /// Base for measures that count positions and receipts besides their amount.
    /// </summary>
    public abstract class AMeasureWithCounterVM : AMeasureVM {
        private decimal mCounterPositionLevel;
        private decimal mCounterReceiptLevel;

        protected AMeasureWithCounterVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            // With a null model both counters stay 0.
            if (pModel != null) {
                CounterPositionLevel = pModel.CounterPositionLevel;
                CounterReceiptLevel = pModel.CounterReceiptLevel;
            }
            // Runs after the base constructor, so this caption replaces any caption the base set;
            // subclass constructors run later and may set their own.
            SetMeasureCaption("Kennzahl mit Zähler");
        }

        public decimal CounterPositionLevel {
            get => mCounterPositionLevel;
            set {
                mCounterPositionLevel = value;
                ThrowPropertyChangedEvent();
            }
        }

        public decimal CounterReceiptLevel {
            get => mCounterReceiptLevel;
            set {
                mCounterReceiptLevel = value;
                ThrowPropertyChangedEvent();
            }
        }
    }
}
