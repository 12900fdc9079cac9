/*
 * View model for one part of a receipt split into several parts, extending the direct registration
 * receipt. Its constructor runs after the direct receipt's, so the caption set there is replaced
 * by this one and the cancelled suffix is appended again. SetValues also builds the part label
 * from the model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Payment;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes;
using Common_Journal;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.DirectAccounting
{
	public class PartialReceiptVM : DirectRegistrationReceiptVM, IConvertableViewModel<PartialReceipt>
	{
		private string mPartAsString;
		public PartialReceiptVM(PartialReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
		{
			this.SetValues(pDTO);
			this.SetReceiptCaption("Teilbon", false);
			if (this.Model.Canceled)
				this.AddToReceiptCaption(" storniert");
		}
		public string PartAsString
		{
			get
			{
				return mPartAsString;
			}
			set
			{
				mPartAsString = value;
				ThrowPropertyChangedEvent("PartAsString");
			}
		}
		public new PartialReceipt Model { get; set; }
		public void SetValues(PartialReceipt pModel)
		{
			if (pModel == null)
			{
				pModel = new PartialReceipt();
			}
			this.Model = pModel;
			// Part and total as text; for example, Part 2 and TotalParts 3 give "2 / 3". The value
			// is set through the property so bound views are notified.
			this.PartAsString = this.Model.Part.ToString() + " / " + this.Model.TotalParts.ToString();
		}
		public new PartialReceipt ToDataTransferObject()
		{
			if (this.Model == null)
			{
				this.Model = new PartialReceipt();
			}
			return this.Model;
		}
	}
}
