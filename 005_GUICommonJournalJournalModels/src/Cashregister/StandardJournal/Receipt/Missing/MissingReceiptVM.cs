/*
 * Journal view model for a MissingReceipt. The base AReceiptVM handles the shared receipt display,
 * and this class only keeps the typed model, so ToDataTransferObject hands back the very object it
 * was built from.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Missing {
	public class MissingReceiptVM : AReceiptVM,
		IConvertableViewModel<MissingReceipt> {
		
		#region constructor

		public MissingReceiptVM(MissingReceipt pModel, StandardJournalVM pOwner)
			: base(pModel, pOwner)
		{
			SetValues(pModel);
		}



		#endregion

		#region interface

		public MissingReceipt Model { get; set; }

		public void SetValues(MissingReceipt pModel) {
			Model = pModel;
		}

		public MissingReceipt ToDataTransferObject() {
			return Model;
		}

		#endregion

	}
}
