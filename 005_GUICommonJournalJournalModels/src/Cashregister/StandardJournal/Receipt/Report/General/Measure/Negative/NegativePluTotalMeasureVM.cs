using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Plu;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative
{
    /// <summary>
    /// Wraps the negative PLU total. No caption is set here, so the "Negativer Umsatz" caption from
    /// the base constructor stays in place.
    /// </summary>
    public class NegativePluTotalMeasureVM : ANegativeTurnoverMeasureVM,
                                             IConvertableViewModel<NegativePluTotalMeasure>
    {
        public NegativePluTotalMeasureVM(NegativePluTotalMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        public NegativePluTotalMeasure Model { get; set; }

        public void SetValues(NegativePluTotalMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public NegativePluTotalMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
