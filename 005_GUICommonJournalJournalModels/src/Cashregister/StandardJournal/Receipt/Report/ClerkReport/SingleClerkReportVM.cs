/*
 * Wraps one clerk's report entry, with its measures, under its own caption. SetValues and
 * ToDataTransferObject both replace a null model with an empty SingleClerkReport. After
 * construction Model is therefore non-null unless it is assigned null through its public setter,
 * and even then the next conversion restores an empty report.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ClerkReport
{
    public class SingleClerkReportVM : AReportWithMeasuresVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.SingleClerkReport>
    {
        public SingleClerkReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.SingleClerkReport pModel, StandardJournalVM pJournal)
            : base(pModel, pJournal)
        {
            SetValues(pModel);
            SetReceiptCaption("Bediener-Bericht (EB)", false);
        }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.SingleClerkReport Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.SingleClerkReport pModel)
        {
			// Substituting an empty report spares later reads of Model any null checks. The base
			// constructor still receives the original argument, which may be null.
			if (pModel == null)
            {
                pModel = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.SingleClerkReport();
            }
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.SingleClerkReport ToDataTransferObject()
        {
            // Covers Model having been set to null through its setter. The empty report created
            // here is also kept as the new Model.
            if (this.Model == null)
            {
                this.Model = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO.SingleClerkReport();
            }
            return Model;
        }
        #endregion
    }
}
