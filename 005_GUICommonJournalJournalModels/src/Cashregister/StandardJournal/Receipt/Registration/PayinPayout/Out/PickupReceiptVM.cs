using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.general;

// This namespace fits better among the general PayinPayouts, but is in this out-namespace because this only
// implements an PayoutReceiptVM to define an special kind of payoutms and is also easier for a developer to find
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.Out
{
    /// <summary>
    /// A simple implementation of an PayoutReceiptVM for a pickup. The only special things about these are the 
    /// captions and the difference to an regular PayoutReceipt.
    /// </summary>
    public class PickupReceiptVM :PayoutReceiptVM, IConvertableViewModel<PickupReceipt>
    {

        #region Constructors
        /// <summary>
        /// A pickup is built as a payout, so the payout caption is set first during base
        /// construction and then this caption is set.
        /// </summary>
        public PickupReceiptVM(PickupReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Wechselgeld-Entnahme");
        }
        #endregion

        #region Properties
        public PickupReceipt Model { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// This sets the Pickup-level Model and, through the payout overload, the Payout and
        /// PayinPayout levels as well.
        /// </summary>
        public void SetValues(PickupReceipt pModel)
        {
            Model = pModel;
            // pModel is passed as a PickupReceipt, and the PayoutReceipt overload is the closest
            // match that the base provides.
            base.SetValues(pModel);
        }

        public PickupReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion

    }
}
