/*
 * Builds the list of transaction view models for a closing and a one-line summary of their totals,
 * split into regular and training transactions. SetValues stores the model and adds one
 * TransactionVM per non-null transaction, in order. As it goes, it sums full_amount_incl_vat into
 * one of two decimal totals.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions
{
    public class TransactionsVM : ListVM<TransactionVM>,
        IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions>
    {
        public TransactionsVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions pModel) { this.SetValues(pModel); }

        private string mShortDescription;
        public string ShortDescription
        {
            set
            {
                this.mShortDescription = value;
                this.ThrowPropertyChangedEvent("ShortDescription");
            }
            get { return this.mShortDescription; }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions pModel)
        {
            if (pModel == null) { pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions(); }

            this.Model = pModel;

            var full = 0.0M;
            var fullTraining = 0.0M;

            foreach (var t in pModel)
            {
                // Null transactions are skipped entirely. A transaction with null data is still
                // listed but adds nothing to either total, and one with a null head counts as
                // regular.
                if (t != null)
                {
                    var tVM = new TransactionVM(t);

                    if (t.data != null)
                    {
                        if (t.head != null && t.head.training)
                        {
                            fullTraining += t.data.full_amount_incl_vat;
                        }
                        else
                        {
                            full += t.data.full_amount_incl_vat;
                        }
                    }

                    this.Add(tVM);
                }
            }

            // Uses the current culture's currency format. For example, regular amounts 10 and 3
            // and a training amount 5 under en-US give Transactions: $13.00 ($5.00 training).
            ShortDescription = "Transactions: " + full.ToString("C") + " (" + fullTraining.ToString("C") + " training)";
        }

		public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
