/*
 * Shows one part of a split receipt. The direct-registration constructor runs first, storing the
 * model and setting its own caption. This class then keeps the same object in its own Model,
 * builds the part text and overwrites the caption with its own, plus the cancellation suffix. With
 * a null argument, each level creates a separate empty receipt.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.Log4Net;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.DirectAccounting;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.DirectAccounting
{
    public class PartialReceiptVM : DirectRegistrationReceiptVM, IConvertableViewModel<PartialReceipt>
    {
        #region Model Part

        private string mPartAsString;

        public string PartAsString
        {
            get { return mPartAsString; }
            set
            {
                mPartAsString = value;
                ThrowPropertyChangedEvent("PartAsString");
            }
        }

        public PartialReceipt Model { get; set; }

        public void SetValues(PartialReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new PartialReceipt();
            }

            Model = pModel;
            // Formats as part, slash, total with spaces around the slash. For example, Part 2 and
            // TotalParts 3 give "2 / 3".
            PartAsString = Model.Part.ToString() + " / " + Model.TotalParts.ToString();
        }

        public PartialReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new PartialReceipt();
            }
            return Model;
        }

        #endregion Model Part

        public PartialReceiptVM(PartialReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);

            SetReceiptCaption("Teilbon", false);
            if (Model.Canceled)
                AddToReceiptCaption(" storniert");
        }
    }
}
