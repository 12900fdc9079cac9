/*
 * Wraps an artificial financial report in the financial report view model so it can be shown in a
 * standard journal. It adds a Model property of the more specific type, which hides the inherited
 * one. The base constructor runs first: it stores the inherited Model and sets the caption unless
 * the model is null. SetValues then puts the same instance into the hiding Model, and
 * ToDataTransferObject hands that instance back.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.FinancialReport;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ArtificialReport
{
    public class ArtificialFinancialReportVM : FinancialReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.ArtificialFinancialReport>
    {
        
        public ArtificialFinancialReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.ArtificialFinancialReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.ArtificialFinancialReport Model { get; set; }

        /// <summary>
        /// This overload takes the more specific type, so the constructor's call binds here rather
        /// than to the inherited SetValues, and only the hiding Model is assigned. Code that reads
        /// Model through a FinancialReportVM reference still sees the value the base constructor
        /// stored.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.ArtificialFinancialReport pModel)
        {
            this.Model = pModel;
        }

        /// <summary>
        /// Hides the inherited ToDataTransferObject, so the static type of the reference decides
        /// which one runs. Both return the same instance unless one of the two Model properties is
        /// later reassigned.
        /// </summary>
        public new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport.ArtificialFinancialReport ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
