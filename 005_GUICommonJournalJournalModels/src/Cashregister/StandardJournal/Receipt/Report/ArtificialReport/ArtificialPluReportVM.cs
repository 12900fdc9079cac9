/*
 * Wraps an artificial PLU report in the PLU report view model and adds a Model property of the
 * more specific type, which hides the inherited one. The base constructor receives the model and
 * owner first. SetValues then stores the same instance in the hiding Model, and
 * ToDataTransferObject returns that instance unchanged.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluReport;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ArtificialReport
{
    public class ArtificialPluReportVM : PluReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.ArtificialPluReport>
    {
        public ArtificialPluReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.ArtificialPluReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
			SetValues(pModel);
        }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.ArtificialPluReport Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.ArtificialPluReport pModel)
        {
            this.Model = pModel;
        }

        /// <summary>
        /// The static type of the reference selects the method, so callers holding a PluReportVM
        /// reference reach the inherited one instead of this.
        /// </summary>
        public new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport.ArtificialPluReport ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
