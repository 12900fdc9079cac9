/*
 * Service receipt view model for a TSE connection state change. It keeps the typed model and, on
 * demand, builds an embedded TSEInfoReceiptVM for the connected TSE's info. That embedded receipt
 * reuses this receipt's journal and has its header hidden, so only the outer "TSE-Connect" caption
 * shows.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.TSE.Info;


namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.
Receipt.Service.TSE.Connect {
	public class TSEConnectionStateChangedReceiptVM : ServiceReceiptVM,
		TSE_GUICommon.General.IConvertableViewModel<
		TSEConnectionStateChangedReceipt> {

		#region members

		private TSEInfoReceiptVM mInfoReceipt;

		#endregion

		#region constructors

		public TSEConnectionStateChangedReceiptVM(
			TSEConnectionStateChangedReceipt pModel,
			StandardJournalVM pOwner)
			: base(pModel, pOwner) {
			SetValues(pModel);
			// Runs after the base constructor and overwrites the "Service" caption it set; skipped
			// when there is no header.
			if (ReceiptHeader != null) {
				ReceiptHeader.ReceiptCaption = "TSE-Connect";
			}
		}

		public TSEInfoReceiptVM InfoReceipt {
			get {
				// While ConnectedTSEInfo is null nothing is cached, so every read tries again.
				// Once built, the same instance is returned until the setter replaces it.
				if (mInfoReceipt == null && Model != null &&
				    Model.ConnectedTSEInfo != null) {
					mInfoReceipt = new TSEInfoReceiptVM(Model.ConnectedTSEInfo,
						BelongsToJournal);
					if (mInfoReceipt.ReceiptHeader != null) {
						mInfoReceipt.ReceiptHeader.SetInvisible();
					}
				}
				return mInfoReceipt;
			}
			set {
				mInfoReceipt = value;
				ThrowPropertyChangedEvent("InfoReceipt");
			}
		}



		#endregion


		#region interface

		/// <summary>
		/// Separate from the ServiceReceipt Model of the base class; after construction both refer
		/// to the same object.
		/// </summary>
		public TSEConnectionStateChangedReceipt Model { get; set; }

		public void SetValues(TSEConnectionStateChangedReceipt pModel) {
			Model = pModel;
		}

		public TSEConnectionStateChangedReceipt ToDataTransferObject() {
			return Model;
		}

		#endregion

	}
}
