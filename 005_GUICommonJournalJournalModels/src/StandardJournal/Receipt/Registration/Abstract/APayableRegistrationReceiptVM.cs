/*
 * Adds a payment view model to a registration receipt that has positions. The constructor lets the
 * base chain run first, then stores the same receipt object in this level's own Model, so each
 * level keeps its own typed reference to one shared object; ToDataTransferObject hands that object
 * back as is.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Payment;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract
{
	public abstract class APayableRegistrationReceiptVM : ARegistrationReceiptWithPositionsVM, IConvertableViewModel<PayableReceipt>
	{
		private PaymentVM mPayment;
		protected APayableRegistrationReceiptVM(PayableReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			this.SetValues(pDTO);
		}
		public PaymentVM Payment
		{
			get
			{
				// Built once from Model.ReceiptPayment; later reads reuse it until the setter
				// replaces it.
				if (this.mPayment == null)
				{
					this.mPayment = new PaymentVM(this.Model.ReceiptPayment, this);
				}
				return this.mPayment;
			}
			set
			{
				this.mPayment = value;
				this.ThrowPropertyChangedEvent("Payment");
			}
		}
		public PayableReceipt Model { get; set; }
		public void SetValues(PayableReceipt pModel)
		{
			this.Model = pModel;
		}
		public PayableReceipt ToDataTransferObject()
		{
			return this.Model;
		}
	}
}
