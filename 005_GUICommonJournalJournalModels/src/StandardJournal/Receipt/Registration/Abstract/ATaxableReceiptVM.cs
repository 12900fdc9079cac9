/*
 * Adds a tax rate list to a payable receipt view model, built from the receipt's tax data with
 * this receipt as owner and cached after the first read. As at the other levels, the constructor
 * stores the same receipt object in this class's own Model once the base constructors have run.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract
{
	public abstract class ATaxableReceiptVM : APayableRegistrationReceiptVM, IConvertableViewModel<TaxableReceipt>
	{
		private TaxrateListVM mTaxes;
		protected ATaxableReceiptVM(TaxableReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			this.SetValues(pDTO);
		}
		public TaxrateListVM Taxes
		{
			get
			{
				if (this.mTaxes == null)
				{
					this.mTaxes = new TaxrateListVM(this.Model.Taxes, this);
				}
				return this.mTaxes;
			}
			set
			{
				this.mTaxes = value;
				this.ThrowPropertyChangedEvent("Taxes");
			}
		}
		public TaxableReceipt Model { get; set; }
		public void SetValues(TaxableReceipt pModel)
		{
			this.Model = pModel;
		}
		public TaxableReceipt ToDataTransferObject()
		{
			return this.Model;
		}
	}
}
