/*
 * Wraps a transaction head model and turns its allocation groups into one numbered text block for
 * display.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Head
{
    public class TransactionHeadVM : ABaseVM,
        IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head.TransactionHead>
    {
        public TransactionHeadVM(TransactionHead pModel) { this.SetValues(pModel); }

        public TransactionHead Model { get; set; }

        private string mAllocationGroups;
        public string AllocationGroups { set { this.mAllocationGroups = value; this.ThrowPropertyChangedEvent("AllocationGroups"); } get { return this.mAllocationGroups; } }

        public void SetValues(TransactionHead pModel)
        {
            // The model is stored as given, with no null replacement. A null model or a null group
            // list leaves AllocationGroups unset.
            this.Model = pModel;
            if (this.Model != null)
            {
                if (this.Model.allocation_groups != null)
                {
                    int count = 1;
                    foreach (var ag in this.Model.allocation_groups)
                    {
                        // Appends through the property, starting from null, so each group raises a
                        // change event. For groups A and B the result is "1 A\n2 B\n", with a
                        // trailing line break.
                        this.AllocationGroups += count + " " + ag + "\n";
                        count++;
                    }
                }
            }
        }

		public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head.TransactionHead ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
