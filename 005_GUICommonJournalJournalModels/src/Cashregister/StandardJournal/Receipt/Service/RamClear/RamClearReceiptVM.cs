/*
 * Wraps a RAM clear receipt model with the caption RamClear. The model is stored as given,
 * including null, and ToDataTransferObject returns it unchanged.
 */
using System.Windows;
using System.Xml.Serialization;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.RamClear;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.RamClear {
	public class RamClearReceiptVM : ServiceReceiptVM, IConvertableViewModel<RamClearReceipt> {
		public RamClearReceiptVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.RamClear.RamClearReceipt pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
			this.SetValues(pModel);
			// The caption is set through the base helper after the model has been stored.
			this.SetReceiptCaption("RamClear");
		}

		#region Properties
			public RamClearReceipt Model { get; set; }
		#endregion

		#region Methods
			public void SetValues(RamClearReceipt pModel) {
				this.Model = pModel;
			}

			public RamClearReceipt ToDataTransferObject() {
				return this.Model;
			}
		#endregion
	}
}
