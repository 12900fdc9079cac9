/*
 * Shows a payin receipt on top of the general payin/payout view model. SetValues stores the typed
 * model and then passes it to the base overload, so both levels' Model properties refer to the
 * same object.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.general;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.In
{

    /// <summary>
    /// A simple implementation of an PayinPayoutReceiptVM for a payin. The only special things about these are the 
    /// captions.
    /// </summary>
    public class PayinReceiptVM : PayinPayoutReceiptVM, IConvertableViewModel<PayinReceipt>
    {

        #region Constructors
        public PayinReceiptVM(PayinReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            // This runs after the base constructors have set their own captions, so its text is
            // the latest; a derived loan receipt sets another caption after this one.
            SetReceiptCaption("Einzahlung");
        }
        #endregion

        #region Properties
        public PayinReceipt Model { get; set; }
        #endregion

        #region Methods
        public void SetValues(PayinReceipt pModel)
        {
            Model = pModel;
            base.SetValues(pModel);
        }
        public PayinReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion

    }
}
