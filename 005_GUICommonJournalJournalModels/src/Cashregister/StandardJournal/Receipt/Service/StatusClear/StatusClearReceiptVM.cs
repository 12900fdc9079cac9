/*
 * Shows a status clear service receipt. The constructor sets the caption and passes the service
 * receipt to the base SetValues. The StatusClearReceiptView held in Model is filled only by this
 * class's own SetValues, which replaces null with an empty view.
 */
using GUI_Common_Journal.Common; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service; 
	namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.StatusClear {
	public class StatusClearReceiptVM : ServiceReceiptVM, IConvertableViewModel<StatusClearReceiptView> {

		public StatusClearReceiptVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.ServiceReceipt pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
			SetReceiptCaption("Status-Clear");
			base.SetValues(pModel);
		}

		#region Properties

		public StatusClearReceiptView Model {get; set;}
		
		#endregion

		#region Methods
			public void SetValues(StatusClearReceiptView pModel) {
				if (pModel == null) {
					pModel = new StatusClearReceiptView();
				}
				this.Model = pModel;
			}

			/// <summary>
			/// Returns null if this class's SetValues has not been called since construction.
			/// </summary>
			public StatusClearReceiptView ToDataTransferObject() {
				return this.Model;
			}
		#endregion
	}
}
