/*
 * Shows the receipt for a no-sale event. It derives straight from the registration receipt view
 * model, so it has no cancel state, payment or positions, and the constructor stores the typed
 * model and then sets its own caption after the base caption.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.NoSale
{
    /// <summary>
    /// This class represents the standard receipt a cashregister produces for a "No sale" event.
    /// </summary>
    public class NoSaleReceiptVM : RegistrationReceiptVM, IConvertableViewModel<NoSaleReceipt>
    {

        #region Constructors
        public NoSaleReceiptVM(NoSaleReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption("Kein Verkauf");
        }
        #endregion

        #region Properties
        public NoSaleReceipt Model { get; set; }
        #endregion

        #region Methods
        public void SetValues(NoSaleReceipt pModel)
        {
            Model = pModel;
        }

        public NoSaleReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
