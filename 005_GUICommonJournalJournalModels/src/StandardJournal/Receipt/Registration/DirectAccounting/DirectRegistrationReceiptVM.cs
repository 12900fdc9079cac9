/*
 * Concrete view model for a direct registration receipt, stacked on the taxable, payable,
 * positions and cancelable levels. After the base chain has stored the receipt, the constructor
 * sets its own caption and adds the cancelled suffix again. A null receipt is replaced by an empty
 * one in this level's Model, both in SetValues and in ToDataTransferObject.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Payment;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes;
using Common_Journal;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.DirectAccounting
{
	public class DirectRegistrationReceiptVM : ATaxableReceiptVM, IConvertableViewModel<DirectRegistrationReceipt>
	{
		public DirectRegistrationReceiptVM(DirectRegistrationReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			this.SetValues(pDTO);
			this.SetReceiptCaption("Registrierbon", false);
			// The new caption replaced the one the base added the cancelled suffix to.
			if (this.Model.Canceled)
				this.AddToReceiptCaption(" storniert");
		}
		public DirectRegistrationReceipt Model { get; set; }
		public void SetValues(DirectRegistrationReceipt pModel)
		{
			if (pModel == null)
			{
				pModel = new DirectRegistrationReceipt();
			}
			this.Model = pModel;
		}
		/// <summary>
		/// Declared with new, so the version that runs depends on the static type: a call through
		/// an ATaxableReceiptVM reference returns that level's Model instead.
		/// </summary>
		public new DirectRegistrationReceipt ToDataTransferObject()
		{
			if (this.Model == null)
			{
				this.Model = new DirectRegistrationReceipt();
			}
			return this.Model;
		}
	}
}
