/*
 * View model for an item transaction line that builds a child ItemVM for the line's item on first
 * read. The base constructor runs first and stores the line in the base Model, then SetValues
 * stores it again in this class's own Model.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine
{
	using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general;
	using GUI_Common_Journal.Common;
	using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
	using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine.Item;

	public class ItemLineVM : ATransactionLineVM, IConvertableViewModel<ItemLine>
	{
		public ItemLineVM(ItemLine pLine) : base(pLine)
		{
			SetValues(pLine);
		}

        /// <summary>
        /// Hides the base Model with the concrete type, so code holding an ATransactionLineVM
        /// reference reads the base property instead.
        /// </summary>
        public new ItemLine Model { get; set; }


        private ItemVM mItem;
        public ItemVM Item
        {
            get
            {
                // Built from the item of the Model held at first read and cached; a later
                // SetValues does not rebuild it.
                if (this.mItem == null)
                {
                    this.mItem = new ItemVM(this.Model.item);
                }
                return this.mItem;
            }
            set
            {
                this.mItem = value;
                ThrowPropertyChangedEvent("Item");
            }
        }


        #region IConvertableViewModel Members
        public void SetValues(ItemLine pModel)
        {
            if (pModel == null)
            {
                pModel = new ItemLine();
            }
            this.Model = pModel;

        }
        #endregion


        #region IConvertableViewModel Members
        public new ItemLine ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
	}
}
