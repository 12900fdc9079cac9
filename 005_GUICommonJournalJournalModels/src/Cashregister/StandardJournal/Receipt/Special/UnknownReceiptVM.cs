/*
 * View model for receipts shown with a fixed "unknown" caption. One constructor takes a typed
 * UnknownReceipt and keeps it in Model; the other accepts any AReceipt and passes it only to the
 * base class.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Special {
	public class UnknownReceiptVM : AReceiptVM,
		IConvertableViewModel<UnknownReceipt> {

		#region constructor

		public UnknownReceiptVM(UnknownReceipt pModel, StandardJournalVM pOwner)
			: base(pModel, pOwner) {
			SetValues(pModel);
			SetReceiptCaption("Unbekannter Bon", false);
		}

		public UnknownReceiptVM(AReceipt pModel, StandardJournalVM pOwner) : base(
			pModel, pOwner) {
			// The base overload is called explicitly because the argument is a general AReceipt.
			// Model is not assigned here, so it stays null and ToDataTransferObject returns null
			// for instances built this way.
			base.SetValues(pModel);
			SetReceiptCaption("Unbekannter Bon", false);
		}

		#endregion

		#region interface

		public UnknownReceipt Model { get; set; }

		public void SetValues(UnknownReceipt pModel) {
			Model = pModel;
		}

		public UnknownReceipt ToDataTransferObject() {
			return Model;
		}

		#endregion

	}
}
