/*
 * Wraps a receipt for journal display with the caption "Unbekannter Bon". It can be built from an
 * UnknownReceipt or from any AReceipt. Only the UnknownReceipt constructor fills Model, which
 * ToDataTransferObject returns.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Special
{
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special;
    using GUI_Common_Journal.Common;
    using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General;

    public class UnknownReceiptVM : AReceiptVM, IConvertableViewModel<UnknownReceipt>
    {
        public UnknownReceiptVM(UnknownReceipt pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Unbekannter Bon", false);
        }
        /// <summary>
        /// Calls base.SetValues instead of this class's SetValues, so Model stays null and
        /// ToDataTransferObject returns null for instances built through this overload.
        /// </summary>
        public UnknownReceiptVM(AReceipt pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            base.SetValues(pModel);
            SetReceiptCaption("Unbekannter Bon", false);
        }

        #region Properties
        public UnknownReceipt Model { get; set; }
        #endregion

        #region Constructors
        #endregion

        #region Methods
        public void SetValues(UnknownReceipt pModel)
        {
            this.Model = pModel;
        }

        public UnknownReceipt ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
