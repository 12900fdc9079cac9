/*
 * Wraps a tax rate list in a list of view models, one RegistrationReceiptTaxrateVM per rate in
 * model order, and keeps the original list as Model. A null list is replaced by an empty one,
 * which gives an empty view list.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Abstract.Taxable
{
	public class TaxrateListVM : ListVM<RegistrationReceiptTaxrateVM>,
		IConvertableViewModel<TaxrateList>
	{
		private string mTaxValuesAsString;
		public TaxrateListVM(TaxrateList pModel)
		{
			this.SetValues(pModel);
		}
		public string TaxValuesAsString
		{
			get
			{
				return this.mTaxValuesAsString;
			}
			set
			{
				this.mTaxValuesAsString = value;
				ThrowPropertyChangedEvent("TaxValuesAsString");
			}
		}
		public TaxrateList Model { get; set; }
		public void SetValues(TaxrateList pModel)
		{
			if (pModel == null)
			{
				pModel = new TaxrateList();
			}

			RegistrationReceiptTaxrateVM lTax;
			// Items are appended without clearing first, so a second SetValues call adds a second
			// set of entries beside the first.
			foreach (RegistrationReceiptTaxRate lModel in pModel)
			{
				lTax = new RegistrationReceiptTaxrateVM(lModel);
				this.Add(lTax);
			}
			this.Model = pModel;
		}
		public new TaxrateList ToDataTransferObject()
		{
			if (this.Model == null)
			{
				this.Model = new TaxrateList();
			}
			return this.Model;
		}
	}
}
