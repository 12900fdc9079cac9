/*
 * Wraps an UrgentPluReport for display in the standard journal. The model and its owning journal
 * view model go to the report base class, the same instance is kept in Model, and the receipt
 * caption is set to "UrgentPLU". ToDataTransferObject returns whatever Model currently holds.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.UrgentPlu
{
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu;
    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General;

    public class UrgentPluReportVM : AReportVM, IConvertableViewModel<UrgentPluReport>
    {
        public UrgentPluReportVM(UrgentPluReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("UrgentPLU", false);
        }

        #region Properties
        public UrgentPluReport Model { get; set; }
        #endregion

        #region Constructors
        #endregion

        #region Methods
        /// <summary>
        /// Only assigns Model, so a later call changes what ToDataTransferObject returns.
        /// </summary>
        public void SetValues(UrgentPluReport pModel)
        {
            this.Model = pModel;
        }

        public UrgentPluReport ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
