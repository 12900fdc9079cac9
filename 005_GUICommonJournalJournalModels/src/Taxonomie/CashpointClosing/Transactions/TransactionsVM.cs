/*
 * Builds the list of transaction view models for a cashpoint closing, plus a one-line summary of
 * their amounts. SetValues walks the transactions once. It wraps each non-null transaction in a
 * TransactionVM and adds its full amount including VAT to either the training sum or the regular
 * sum. It then writes both sums into ShortDescription.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions
{
	using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction;
	using GUI_Common_Journal.Common;
	using GUI_Common_Journal.Common.ListViewModel;
	using Common_Journal.JournalModels.Taxonomie.Current.Transaction;
	using TransactionModel = Common_Journal.JournalModels.Taxonomie.Current.Transaction.Transaction;

	public class TransactionsVM : ListVM<TransactionVM>, IConvertableViewModel<Transactions>
	{
        public TransactionsVM(Transactions pModel)
		{
            this.SetValues(pModel);
		}

        private string mShortDescription;
        public string ShortDescription
        {
            get
            {
                return this.mShortDescription;
            }
            set
            {
                this.mShortDescription = value;
                ThrowPropertyChangedEvent("ShortDescription");
            }
        }


        #region IConvertableViewModel Members
        public Transactions Model { get; set; }

        public void SetValues(Transactions pModel)
        {
            if (pModel == null)
            {
                pModel = new Transactions();
            }
            this.Model = pModel;

            decimal valueSum = new decimal(0);
			decimal trainingValueSum = new decimal(0);
            foreach (TransactionModel tr in this.Model)
            {
				if (tr != null)
				{
					TransactionVM vm = new TransactionVM(tr);
					if (tr.data != null)
					{
						// A missing head counts as non-training, and a transaction without data
						// still gets a view model but adds nothing to either sum.
						if ((tr.head != null) && tr.head.training == true)
						{
							trainingValueSum += tr.data.full_amount_incl_vat;
						}
						else
						{
							valueSum += tr.data.full_amount_incl_vat;
						}
					}
					this.Add(vm);
				}
            }
			// Both sums use the current culture's currency format; for example, regular amounts 10
			// and 5 plus a training amount 2 give "Transactions: $15.00 ($2.00 training)" under
			// en-US.
			this.ShortDescription = "Transactions: " + valueSum.ToString("C") + " (" + trainingValueSum.ToString("C") + " training)";
        }
        #endregion


        #region IConvertableViewModel Members
        public Transactions ToDataTransferObject()
        {
            return this.Model;
        }
        #endregion
	}
}
