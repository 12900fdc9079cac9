using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;

// This class has no representation in the DB as it is a general part of an ReceiptVM and it will not be instantiatet on its own
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.general
{
    /// <summary>
    /// This is the base class for a view representatnion of an payin/-payout receipt. 
    /// It has no implementation on its own, the only operation is SetValues for econvenient initialization.
    /// </summary>
    public class PayinPayoutReceiptVM : APayableRegistrationReceiptVM, IConvertableViewModel<PayinPayoutReceipt>
    {

        #region Constructors
        /// <summary>
        /// Base for payin and payout receipts; its subclasses set their own captions after this
        /// constructor runs.
        /// </summary>
        public PayinPayoutReceiptVM(PayinPayoutReceipt pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Ein / -Auszahlung");
        }
        #endregion

        #region Properties
        public PayinPayoutReceipt Model { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Only this level's Model is set here; the payable and positions levels received the model
        /// in their own constructors.
        /// </summary>
        public void SetValues(PayinPayoutReceipt pModel)
        {
            Model = pModel;
        }
        public PayinPayoutReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
