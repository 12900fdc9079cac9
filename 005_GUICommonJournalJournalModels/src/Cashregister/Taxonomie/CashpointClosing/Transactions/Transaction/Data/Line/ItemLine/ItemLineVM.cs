/*
 * Adds an item view model on top of the shared line base. The base constructor runs first and
 * stores the line in the base Model. SetValues here then stores it again in this class's Model,
 * which hides the base property, so for non-null input both refer to the same object.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine
{
    public class ItemLineVM : ATransactionLineVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine>
    {
        private Item.ItemVM mItem;

        /// <summary>
        /// With null input only this class's Model gets the new empty ItemLine, while the base
        /// Model keeps null.
        /// </summary>
        public ItemLineVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine pLine) : base(pLine)
        {
            SetValues(pLine);
        }

        public Item.ItemVM Item
        {
            get
            {
                // Built from Model.item on first read. ItemVM replaces a null item with an empty
                // one.
                if (mItem == null)
                    mItem = new Item.ItemVM(Model.item);
                return mItem;
            }
            set
            {
                mItem = value;
                ThrowPropertyChangedEvent(nameof(Item));
            }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine pModel)
        {
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine();
            Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line.ItemLine ToDataTransferObject()
        {
            return Model;
        }
    }
}
