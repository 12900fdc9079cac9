/*
 * Wraps the per-clerk department report for display in a standard journal. The base constructor
 * receives the model and owner first, then SetValues stores the model and the fixed caption is
 * applied. ToDataTransferObject returns the stored instance as it is, including null, because no
 * empty substitute is made here.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.DepartmentClerkReport
{
    public class DepartmentClerkReportVM : AReportVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport.ClerkDepartmentReport>
    {
        public DepartmentClerkReportVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport.ClerkDepartmentReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Warengruppen pro Bediener-Bericht", false);
        }

        #region Implementation of IConvertableViewModel
        /** Accessors for the wrapped instance */
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport.ClerkDepartmentReport Model { get; set; }

        /// <summary>
        /// Stores null as given, so anything that reads Model must cope with a missing report.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport.ClerkDepartmentReport pModel)
        {
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport.ClerkDepartmentReport ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
