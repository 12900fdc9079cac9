/*
 * Adds a tax-rate list, built lazily from the model's taxes, to the payable registration receipt
 * view model. After the base constructors have run, the constructor stores the model in this
 * class's Model property so the Taxes getter can read it.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Taxes;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract
{
	public abstract class ATaxableReceiptVM : APayableRegistrationReceiptVM, IConvertableViewModel<TaxableReceipt>
	{
		#region Declarations
		private TaxrateListVM mTaxes;
		#endregion Declarations

		#region Constructors
		protected ATaxableReceiptVM(TaxableReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			SetValues(pDTO);
		}
		#endregion Constructors

		#region Properties
		public TaxrateListVM Taxes
		{
			get
			{
				// Creating the list here depends on Model already being set, while replacing it
				// through the setter notifies bindings.
				if ( mTaxes == null )
					mTaxes = new TaxrateListVM(Model.Taxes, this);

				return mTaxes;
			}
			set
			{
				mTaxes = value;
				ThrowPropertyChangedEvent(nameof(Taxes));
			}
		}
		#endregion Properties

		#region Methods
		public TaxableReceipt Model { get; set; }
		public void SetValues(TaxableReceipt pModel)
		{
			Model = pModel;
		}
		public TaxableReceipt ToDataTransferObject()
		{
			return Model;
		}
		#endregion Methods
	}
}
