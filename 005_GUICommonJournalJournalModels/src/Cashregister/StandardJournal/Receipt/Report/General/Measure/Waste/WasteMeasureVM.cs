using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Waste;
using Common_Journal.QueryModel.Pattern.DTO.Value;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Waste;
using GUI_Common_Journal.JournalModels.Customer.ReportListing;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Waste
{
    /// <summary>
    /// Wraps the waste measure. It derives from the negative turnover base, so it is treated like
    /// other turnover reductions even though it sits in its own folder.
    /// </summary>
    public class WasteMeasureVM : GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Negative.ANegativeTurnoverMeasureVM,
                                  IConvertableViewModel<WasteMeasure>
    {
        public WasteMeasureVM(WasteMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the inherited "Negativer Umsatz" caption.
            Caption = "Schwund";
        }

        public WasteMeasure Model { get; set; }

        public void SetValues(WasteMeasure pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, not a copy.
        /// </summary>
        public WasteMeasure ToDataTransferObject()
        {
            return Model;
        }
    }
}
