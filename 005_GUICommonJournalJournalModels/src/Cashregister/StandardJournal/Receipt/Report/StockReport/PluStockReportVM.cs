/*
 * Wraps a PLU stock report for display as a receipt in a standard journal. The base constructor
 * gets the model and owner first, then SetValues stores the model and the fixed caption is
 * applied. ToDataTransferObject returns whatever SetValues last stored, with null passed through
 * unchanged.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.StockReport
{
    public class PluStockReportVM : AReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport>
    {
        public PluStockReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Plu-Bestands-Bericht", false);
        }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport Model { get; set; }

        /// <summary>
        /// No empty substitute is created for null, so Model may be null after construction or
        /// after a later call.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport pModel)
        {
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport.PluStockReport ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
