using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.general;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.Out
{
    /// <summary>
    /// A simple implementation of an PayinPayoutReceiptVM for a payout. The only special things about these are the 
    /// captions.
    /// </summary>
    public class PayoutReceiptVM : PayinPayoutReceiptVM, IConvertableViewModel<PayoutReceipt>
    {
        #region Constructors
        /// <summary>
        /// The constructor for a PayoutReceiptVM. Sets the values contained in the given pDTO as the model prototype,
        /// sets the caption of the receipt to "Auszahlung" and passes the given Owner up the line to the ApayableRegistrationReceipt,
        /// so it can be seen where the receipt was created.
        /// </summary>
        /// <param name="pDTO">The DataTransferObject which will server as the model for the special PayoutReceiptVM</param>
        /// <param name="pOwner">The object/ViewModel which owns this PayoutReceiptVM</param>
        public PayoutReceiptVM(PayoutReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            // This sets the Payout-level Model and then the PayinPayout-level Model again, on top
            // of what the base constructors already stored.
            SetValues(pDTO);
            // This runs after the base constructor set "Ein / -Auszahlung", so this caption
            // replaces that one for payouts.
            SetReceiptCaption("Auszahlung");
        }
        #endregion

        #region Properties
        /// <summary>
        /// The PayoutReceipt which servers as the base for this ViewModel
        /// </summary>
        public PayoutReceipt Model { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Shortcut for initializing the ViewModel with given receipt model. Sets everything up.
        /// </summary>
        /// <param name="pModel">The data transfer object / model as creation base for the PayoutReceiptVM.</param>
        public void SetValues(PayoutReceipt pModel)
        {
            // Both this level's Model and the base level's Model must point to the same object,
            // since each class reads only its own.
            Model = pModel;
            // Model is passed up as a PayinPayoutReceipt, so overload resolution picks the base
            // SetValues.
            base.SetValues(Model);
        }

        /// <summary>
        /// (Interface-)Method to again return the payout TransferObject.
        /// </summary>
        /// <returns>The PayoutReceipt based object</returns>
        public PayoutReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
