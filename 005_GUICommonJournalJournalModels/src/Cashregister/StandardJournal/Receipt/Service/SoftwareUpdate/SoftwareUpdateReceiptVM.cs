/*
 * Wraps a software update receipt model, which is stored as given and returned unchanged by
 * ToDataTransferObject. No caption is set in this class.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SoftwareUpdate;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.SoftwareUpdate {
	public class SoftwareUpdateReceiptVM : ServiceReceiptVM, IConvertableViewModel<SoftwareUpdateReceipt> {
		public SoftwareUpdateReceiptVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SoftwareUpdate.SoftwareUpdateReceipt pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
			this.SetValues(pModel);
		}

		#region Properties
			public SoftwareUpdateReceipt Model { get; set; }
		#endregion

		#region Methods
			public void SetValues(SoftwareUpdateReceipt pModel) {
				// A null model is stored as null, with no empty replacement.
				this.Model = pModel;
			}

			public SoftwareUpdateReceipt ToDataTransferObject() {
				return this.Model;
			}
		#endregion
	}
}
