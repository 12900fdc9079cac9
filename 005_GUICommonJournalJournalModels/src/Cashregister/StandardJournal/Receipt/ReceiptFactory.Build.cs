using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using AReceipt = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.AReceipt;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt {
	public partial class ReceiptFactory {
		/// <summary>
		/// The view model of one receipt: the one made for its type, else the one of its nearest
		/// base type; a receipt of no known type becomes an UnknownReceiptVM. Null gives null.
		/// </summary>
		public static AReceiptVM BuildReceipt(AReceipt pReceipt, StandardJournalVM pJournal) {
			return ViewModelByModelType<AReceiptVM, StandardJournalVM>.Build(pReceipt, pJournal);
		}
	}
}
