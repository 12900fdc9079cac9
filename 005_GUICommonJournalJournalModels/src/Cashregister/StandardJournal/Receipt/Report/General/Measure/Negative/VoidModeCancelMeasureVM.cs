using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;
using System;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the void-mode bookings measure. The constructor accepts any counter measure, not only
    /// the typed one.
    /// </summary>
    public class VoidModeCancelMeasureVM : ACancelMeasureVM,
                                    IConvertableViewModel<VoidModeCancelMeasure>
    {
        public VoidModeCancelMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            // The explicit base call selects the base overload that takes the general counter
            // measure, not the typed SetValues below.
            base.SetValues(pModel);
            SetValues(pModel as VoidModeCancelMeasure);
            SetMeasureCaption("Void-Modus Buchungen");
        }

        public VoidModeCancelMeasure Model { get; set; }

        public void SetValues(VoidModeCancelMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns whatever Model currently holds, not a copy.
        /// </summary>
        public VoidModeCancelMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
