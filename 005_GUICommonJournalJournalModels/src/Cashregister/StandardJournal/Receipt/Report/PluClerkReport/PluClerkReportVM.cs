/*
 * Wraps a per-clerk article report for display in the standard journal. The constructor passes the
 * model and owning journal to the base report view model, stores the model and sets a fixed German
 * caption. The stored model is returned unchanged when converting back.
 */
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkPluReport;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.Common.Configuration.ViewConfiguration;
using GUI_Common_Journal.JournalModels.Common.Configuration.ViewConfiguration.ReportRowView;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluClerkReport
{
    public class PluClerkReportVM : AReportVM, IConvertableViewModel<ClerkPluReport>

    {
        public PluClerkReportVM(ClerkPluReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            this.SetReceiptCaption("Artikel pro Bediener-Bericht", false);
        }


        public ClerkPluReport Model
        {
            get;
            set;
        }
        public void SetValues(ClerkPluReport pModel)
        {
            
            this.Model = pModel;
        }

        /// <summary>
        /// Hands back the same instance held in Model.
        /// </summary>
        public ClerkPluReport ToDataTransferObject()
        {
            return Model;
        }
    }
}
