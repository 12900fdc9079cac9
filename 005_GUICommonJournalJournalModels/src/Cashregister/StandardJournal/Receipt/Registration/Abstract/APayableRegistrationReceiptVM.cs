using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract
{
	/// <summary>
	/// This class contains a view representation of an payble  registration receipt in form of a receipt_vm.
	/// As subclass if inherits an reference to its base class AReceiptVM ( defined in the general namespace for journal receipts ), from which all view implementations will inherit.
	/// It also contains two attributes Model for the underlying data transfer object ( model ) and Payment for display of the payment of the receipt.
	/// </summary>
	public abstract class APayableRegistrationReceiptVM : ARegistrationReceiptWithPositionsVM, IConvertableViewModel<PayableReceipt>
	{
		#region Declarations
		private PaymentVM mPayment;
		#endregion Declarations

		#region Constructors
		/// <summary>
		/// Constructor for base. There is no special case here, as it was already developed in AReceiptVM.
		/// </summary>
		protected APayableRegistrationReceiptVM(PayableReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			// The model is stored at this level before any read of Payment, which depends on it.
			SetValues(pDTO);
		}
		#endregion Constructors

		#region Properties
		public PaymentVM Payment
		{
			get
			{
				// The first read builds the PaymentVM from Model.ReceiptPayment, so Model must be
				// set by then; later changes to Model do not rebuild it.
				if ( mPayment == null )
					mPayment = new PaymentVM(Model.ReceiptPayment, this);

				return mPayment;
			}
			set
			{
				// Setting Payment replaces the lazily built view, and setting null makes the next
				// read build it again from Model.
				mPayment = value;
				ThrowPropertyChangedEvent(nameof(Payment));
			}
		}
		#endregion Properties

		#region Methods
		public PayableReceipt Model { get; set; }
		/// <summary>
		/// Shortcut for initializing the ViewModel with given receipt model.
		/// </summary>
		/// <param name="pModel">The data transfer object / model as creation base for the APayableRegistrationReceiptVM.</param>
		public void SetValues(PayableReceipt pModel)
		{
			Model = pModel;
		}

		/// <summary>
		/// (Interface-)Method to again return a generic data-transfer-object for the view-layer.
		/// </summary>
		/// <returns>The PayableReceipt in general (abstract) type.</returns>
		public PayableReceipt ToDataTransferObject()
		{
			return Model;
		}
		#endregion
	}
}
