using System.ComponentModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal {
	using StandardJournal = Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal;

	public partial class StandardJournalVM {
		/// <summary>
		/// Processes the shown journal again in the background (order by date, sales clear,
		/// report and table references); a refresh already running is not started twice.
		/// </summary>
		private void RefreshCommandExecute(object pObj) {
			if (Model != null && !JournalLoaderBGW.IsBusy) {
				JournalLoaderBGW.RunWorkerAsync(Model);
			}
		}

		/// <summary>
		/// Drops the receipt list with its filters and paging; it is built again from the journal
		/// on the next read.
		/// </summary>
		private void ResetJournalCommandExecute(object pObj) {
			JournalAlreadyLoaded = false;
			Receipts = null;
		}

		private void LoadJournalBGW(object pSender, DoWorkEventArgs pE) {
			var journal = pE.Argument as StandardJournal;
			if (journal == null) {
				return;
			}
			journal.DoPostProcessing();
			JournalAlreadyLoaded = true;
			pE.Result = journal;
		}
	}
}
