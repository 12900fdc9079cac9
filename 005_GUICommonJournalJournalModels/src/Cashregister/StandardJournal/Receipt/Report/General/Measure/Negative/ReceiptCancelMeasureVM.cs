using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the measure for cancelled whole receipts.
    /// </summary>
    public class ReceiptCancelMeasureVM : ACancelMeasureVM,
                                          IConvertableViewModel<ReceiptCancelMeasure>
    {
        public ReceiptCancelMeasureVM(ReceiptCancelMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the inherited "Negativer Umsatz" caption.
            Caption = "Bon-Storno";
        }

        public ReceiptCancelMeasure Model { get; set; }

        public void SetValues(ReceiptCancelMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public ReceiptCancelMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
