/*
 * View model for a waste receipt: a registration receipt with positions whose base handles the
 * display, while this class keeps the model typed as WasteReceipt and sets the caption.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Waste;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Waste
{
    public class WasteReceiptVM : ARegistrationReceiptWithPositionsVM, IConvertableViewModel<WasteReceipt>
    {
        public WasteReceiptVM(WasteReceipt pDTO, StandardJournalVM pOwner)
            : base(pDTO, pOwner)
        {
            SetValues(pDTO);
            SetReceiptCaption(caption: "Schwund-Bon");
        }

        public WasteReceipt Model { get; set; }

        /// <summary>
        /// Stores the argument unchanged, so ToDataTransferObject returns exactly what was last
        /// passed here or assigned, null included.
        /// </summary>
        public void SetValues(WasteReceipt pModel)
        {
            Model = pModel;
        }

        public WasteReceipt ToDataTransferObject()
        {
            return Model;
        }
    }
}
