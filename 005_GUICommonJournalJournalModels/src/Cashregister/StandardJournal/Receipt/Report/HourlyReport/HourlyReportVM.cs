/*
 * Wraps an hourly report model for display in the standard journal. The constructor hands the
 * model and owning journal to the base report view model, stores the model through SetValues and
 * sets a fixed German caption. The model is kept as given and handed back unchanged for
 * conversion.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.HourlyReport;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.ReceiptTable.Additional;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.HourlyReport
{
    using HourlyReport = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.HourlyReport.HourlyReport;

    public class HourlyReportVM : AReportVM, IConvertableViewModel<HourlyReport>

    {
        public HourlyReportVM(HourlyReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            this.SetReceiptCaption("Stundenbericht", false);
        }


        public HourlyReport Model
        {
            get;
            set;
        }
        public void SetValues(HourlyReport pModel)
        {
            
            this.Model = pModel;
        }

        /// <summary>
        /// Returns the stored instance itself, so edits made through Model are what callers get
        /// back.
        /// </summary>
        public HourlyReport ToDataTransferObject()
        {
            return Model;
        }
    }
}
