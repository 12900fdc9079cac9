using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.In;

// This namespace fits better among the general PayinPayouts, but is in this in-namespace, as it is a form of payin
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.In
{
    /// <summary>
    /// A simple implementation of an PayinReceiptVM for a loan. The only special things about these are the 
    /// captions and the difference to an regular PayinReceipt.
    /// </summary>
    public class LoanReceiptVM :  PayinReceiptVM, IConvertableViewModel<LoanReceipt>
    {

        #region Constructors
        /// <summary>
        /// A loan is built as a payin, so the payin caption is set during base construction and
        /// then this caption is set.
        /// </summary>
        public LoanReceiptVM(LoanReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Wechselgeld-Einlage");
        }

        #endregion

        #region Properties
        public LoanReceipt Model { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// This sets the Loan-level Model and, through the payin overload, the Payin and
        /// PayinPayout levels too.
        /// </summary>
        public void SetValues(LoanReceipt pModel)
        {
            Model = pModel;
            base.SetValues(pModel);
        }
        public LoanReceipt ToDataTransferObject()
        {
            return Model;
        }

        #endregion

    }
}
