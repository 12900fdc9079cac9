using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the total of all negative turnover.
    /// </summary>
    public class NegativeTotalMeasureVM : ANegativeTurnoverMeasureVM,
                                          IConvertableViewModel<NegativeTotalMeasure>
    {
        public NegativeTotalMeasureVM(NegativeTotalMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the inherited "Negativer Umsatz" caption.
            Caption = "Negativumsatz gesamt";
        }

        public NegativeTotalMeasure Model { get; set; }

        public void SetValues(NegativeTotalMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public NegativeTotalMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
