/*
 * Shows a no-sale receipt. The constructor passes the DTO and owning journal to the
 * registration-receipt base, stores the DTO as Model, and sets the caption "Kein Verkauf". A null
 * DTO is stored as is, so ToDataTransferObject can return null.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Core;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.NoSale;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.NoSale
{
    public class NoSaleReceiptVM : RegistrationReceiptVM, IConvertableViewModel<NoSaleReceipt>
    {
        public NoSaleReceiptVM(NoSaleReceipt pDTO, StandardJournalVM pOwner)
            : base(pDTO, pOwner)
        {
            this.SetValues(pDTO);
            this.SetReceiptCaption("Kein Verkauf", false);
        }

        #region IConvertableViewModel Members

        public NoSaleReceipt Model { get; set; }
        public void SetValues(NoSaleReceipt pModel)
        {
            this.Model = pModel;
        }

        public NoSaleReceipt ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
