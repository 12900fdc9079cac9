/*
 * Wraps a transaction head model and turns its allocation groups into one numbered,
 * newline-separated text for display.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Head
{
	using GUI_Common_Journal.Common;
	using Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head;

	public class TransactionHeadVM : ABaseVM, IConvertableViewModel<TransactionHead>
	{	
		public TransactionHeadVM(TransactionHead pModel)
		{
            this.SetValues(pModel);
		}


        public TransactionHead Model { get; set; }



        private string mAllocationGroups;
        public string AllocationGroups
        {
            get
            {
                return this.mAllocationGroups;
            }
            set
            {
                this.mAllocationGroups = value;
                ThrowPropertyChangedEvent("AllocationGroups");
            }
        }

		public void SetValues(TransactionHead pModel)
		{
			this.Model = pModel;

            // A null model or a null group list leaves AllocationGroups as it was.
            if ((this.Model != null) && (this.Model.allocation_groups != null))
            {
                int i = 1;
                foreach (string allocationGroup in this.Model.allocation_groups)
                {
                    // Appends to the current text and raises a change notification for each group;
                    // starting from null, groups A and B give "1 A\n2 B\n", and a second SetValues
                    // call adds to the text already there.
                    this.AllocationGroups += i + " " + allocationGroup + "\n";
                    i++;
                }
            }
		}
        #region IConvertableViewModel Members
        public TransactionHead ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
    }
}
