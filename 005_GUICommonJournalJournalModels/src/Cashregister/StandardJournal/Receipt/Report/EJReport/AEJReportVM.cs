/*
 * Shared base for the EJ report view models; its constructor forwards model and owner to AReportVM
 * and gives every derived report the receipt caption "EJ-Report".
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.EJReport
{
    public abstract class AEJReportVM : AReportVM
    {
        #region Constructors

        protected AEJReportVM(AReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetReceiptCaption("EJ-Report", false);
        }

        #endregion
    }
}
