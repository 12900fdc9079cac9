/*
 * View model for a whole standard journal: it holds the journal model, exposes its receipts as a
 * ReceiptListVM, and forwards selection, debug-info and notes settings to that list. SetValues
 * swaps in a model and makes the journal visible only when it has receipts. The completed handler
 * of a background worker feeds a loaded journal back through SetValues. Refresh and reset are
 * exposed as commands that are created on first use.
 */
using System;
using System.ComponentModel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal {
	using StandardJournal = Common_Journal.JournalModels.Combined.StandardJournal.Current.StandardJournal;

	public partial class StandardJournalVM : ACashregisterJournalModelVM, IConvertableViewModel<StandardJournal> {

		#region members

		private ReceiptListVM mReceipts;
		private RelayCommand mRefresh_command;
		private BackgroundWorker mJournal_loader_bgw;
		public bool JournalAlreadyLoaded;
		private RelayCommand mReset_journal_command;

		#endregion

		#region constructors

		/// <summary>
		/// Gives the base an empty journal but does not call SetValues, so Model stays null until
		/// SetValues runs, and Receipts returns null unless it is set directly.
		/// </summary>
		public StandardJournalVM()
			: base(new StandardJournal()) {

		}

		public StandardJournalVM(StandardJournal pModel) : base(pModel) {
			SetValues(pModel);
		}

		#endregion

		#region methods

		#region commands

		/// <summary>
		/// Created on first access and cached, so bindings always receive the same command
		/// instance.
		/// </summary>
		public RelayCommand ResetJournalCommand {
			get {
				if (mReset_journal_command == null) {
					mReset_journal_command = new RelayCommand(
						ResetJournalCommandExecute,
						ResetJournalCommandCanExecute);
				}
				return mReset_journal_command;
			}
		}

		/// <summary>
		/// Always returns true, so this check never disables the reset command.
		/// </summary>
		private bool ResetJournalCommandCanExecute(object obj) {
			return true;
		}

		public RelayCommand RefreshCommand {
			get {
				if (mRefresh_command == null) {
					mRefresh_command = new RelayCommand(
						RefreshCommandExecute,
						RefreshCommandCanExecute);
				}
				return mRefresh_command;
			}
		}

		private static bool RefreshCommandCanExecute(object pObj) {
			return true;
		}

		#endregion

		#region journal loader

		/// <summary>
		/// Errors, cancellation and results that are not a StandardJournal are dropped without
		/// notice; only a real journal reaches SetValues. BackgroundWorker raises this event on the
		/// synchronization context captured when the worker was started.
		/// </summary>
		private void LoadJournalBGWCompleted(object pSender, RunWorkerCompletedEventArgs pE) {
			if (pE.Error != null || pE.Cancelled) {
				return;
			}
			var journal = pE.Result as StandardJournal;
			if (journal == null) {
				return;
			}
			SetValues(journal);
		}

		/// <summary>
		/// Handlers are attached only when the worker is first created, so repeated access never
		/// subscribes them twice.
		/// </summary>
		private BackgroundWorker JournalLoaderBGW {
			get {
				if (mJournal_loader_bgw == null) {
					mJournal_loader_bgw = new BackgroundWorker();
					mJournal_loader_bgw.DoWork += LoadJournalBGW;
					mJournal_loader_bgw.RunWorkerCompleted +=
						LoadJournalBGWCompleted;
				}
				return mJournal_loader_bgw;
			}
		}

		#endregion

		/// <summary>
		/// Unwraps the view model and delegates to the model overload; a null argument or a null
		/// Model throws.
		/// </summary>
		public override void SelectDataByDataOrigin(DataOriginInfoVM pArgs) {
			if (pArgs == null) {
				throw new ArgumentNullException("pArgs");
			}
			if (pArgs.Model == null) {
				throw new ArgumentException();
			}
			SelectDataByDataOrigin(pArgs.Model);
		}

		public override void SelectDataByDataOrigin(
			Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.
				DataOriginInfo pPargs) {
			if (pPargs == null) {
				throw new ArgumentNullException("pPargs");
			}
			// A non-zero IndexReference takes precedence: with IndexReference 5, item 5 is
			// selected even if ReceiptReference is set. The receipt identifier is used only when
			// the index is 0, and with neither nothing changes. Reading Receipts may first create
			// the list lazily.
			if (Receipts != null) {
				if (pPargs.IndexReference != 0) {
					Receipts.SelectItemByIndex(pPargs.IndexReference);
				} else if (pPargs.ReceiptReference != null) {
					Receipts.SelectReceiptIdentifier(pPargs.ReceiptReference);
				}
			}
		}

		/// <summary>
		/// The setting is forwarded to the receipt list and ignored while no list exists.
		/// </summary>
		protected override void SetDebugInformationVisible(bool pShow) {
			if (Receipts != null) {
				Receipts.ShowDebugInfo(pShow);
			}
		}

		/// <summary>
		/// Same forwarding rule as the debug setting: without a receipt list the value is dropped.
		/// </summary>
		protected override void ShowNotesVisible(bool pB) {
			if (Receipts != null) {
				Receipts.ShowNotes = pB;
			}
		}

		#endregion

		#region properties

		public ReceiptListVM Receipts {
			get {
				// Built on first read from the model's receipts, but only when a model with a
				// receipt collection exists. A list set through the setter, as BuildJournal does,
				// is never replaced. The setter raises a change notification; the lazy path does
				// not.
				if (mReceipts == null && Model != null && Model.Receipts != null) {
					mReceipts = new ReceiptListVM(Model.Receipts, this);
				}
				return mReceipts;
			}
			set {
				mReceipts = value;
				ThrowPropertyChangedEvent("Receipts");
			}
		}

		#endregion

		#region interface

		public StandardJournal Model { get; set; }

		/// <summary>
		/// Never returns null: if no model is set, an empty journal is created and kept.
		/// </summary>
		public StandardJournal ToDataTransferObject() {
			if (Model == null) {
				Model = new StandardJournal();
			}
			return Model;
		}

		/// <summary>
		/// A null argument is replaced by an empty journal. An empty receipt collection hides the
		/// journal; one or more receipts make it visible.
		/// </summary>
		public void SetValues(StandardJournal pModel) {
			if (pModel == null) {
				pModel = new StandardJournal();
			}
			Model = pModel;
			if (Model.Receipts.Count < 1) {
				SetInvisible();
			} else {
				SetVisible(true);
			}
		}

		/// <summary>
		/// Returns the first receipt in list order whose runtime type equals pType exactly.
		/// Subclasses don't match, so typeof(ServiceReceiptVM) does not find a TSEInfoReceiptVM.
		/// Returns null when there is no list or no match.
		/// </summary>
		public AReceiptVM GetAnyReceiptByType(Type pType) {
			if (Receipts != null && Receipts.Items != null) {
				foreach (var receipt in Receipts.Items) {
					if (receipt.GetType() == pType) {
						return receipt;
					}
				}
			}
			return null;
		}

		#endregion

	}
}
