/*
 * Presents an article maintenance report whose stock and deleted sections can be shown or hidden.
 * The constructor stores the model and sets a fixed caption; the two visibilities are recomputed
 * only when ApplyVisualConfiguration runs. The model is returned unchanged when converting back.
 */
using System;
using System.Windows;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluMaintananceReport;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.Common.Configuration.ViewConfiguration;
using GUI_Common_Journal.JournalModels.Common.Configuration.ViewConfiguration.ReportRowView;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluMaintanance
{
    public class PluMaintananceReportVM : AReportVM, IConvertableViewModel<PluMaintananceReport>

    {
        public PluMaintananceReportVM(PluMaintananceReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            this.SetReceiptCaption("Artikel-Wartung", false);
        }

        /// <summary>
        /// Plain auto-properties with no change notification; WPF's default Visibility value is
        /// Visible.
        /// </summary>
        public Visibility StockVisibility { get; set; }
        public Visibility DeletedVisibility { get; set; }

        protected void ApplyVisualConfiguration()
        {
            // A null list leaves the visibility as it was. For example, StockPlus with 0 entries
            // gives Collapsed, with 3 entries gives Visible.
            if (Model.StockPlus != null)
            {
                StockVisibility = Model.StockPlus.Count < 1 ? Visibility.Collapsed : Visibility.Visible;
            }

            if (Model.DeletedPlus != null)
            {
                DeletedVisibility = Model.DeletedPlus.Count < 1 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Has an empty body, so calling it has no effect.
        /// </summary>
        protected void SubscribeToRelevantVisualChanges()
        {
        }


        public PluMaintananceReport Model
        {
            get;
            set;
        }
        public void SetValues(PluMaintananceReport pModel)
        {
            
            this.Model = pModel;
        }

        public PluMaintananceReport ToDataTransferObject()
        {
            return Model;
        }
    }
}
