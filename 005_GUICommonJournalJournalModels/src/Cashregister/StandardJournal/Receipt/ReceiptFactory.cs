/*
 * Builds the view model tree for a whole standard journal. BuildJournal wraps the journal model in
 * a StandardJournalVM and gives it a fresh ReceiptListVM owned by that journal. It then converts
 * each raw receipt through BuildReceipt and adds the result to the list.
 */
using System;
using Common_Journal.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Missing;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Programming;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.TSE.Connect;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.TSE.Info;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Special;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt {
	using StandardJournal = Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal;

	public partial class ReceiptFactory : SingletonBase<ReceiptFactory> {
		/// <summary>
		/// A null journal throws ArgumentNullException; a null receipt collection yields a journal
		/// with an empty list. The list is assigned explicitly, so the lazy creation in
		/// StandardJournalVM.Receipts is not used on this path.
		/// </summary>
		public static StandardJournalVM BuildJournal(
			StandardJournal pFenletiaJournal) {
			if (pFenletiaJournal == null) {
				throw new ArgumentNullException("pFenletiaJournal");
			}
			// The constructor already runs SetValues, which shows or hides the journal from the
			// raw receipt count before any receipt view model exists.
			var journal = new StandardJournalVM(pFenletiaJournal);
			journal.Receipts = new ReceiptListVM {
				Owner = journal
			};
			if (pFenletiaJournal.Receipts != null) {
				// Receipts are converted and added one by one in the order of the source
				// collection.
				foreach (var rawReceipt in pFenletiaJournal.Receipts) {
					AReceiptVM receipt = BuildReceipt(rawReceipt, journal);
					journal.Receipts.Add(receipt, false);
				}
			}
			return journal;
		}
	}
}
