/*
 * Wraps a cash register info receipt. The model is stored unchanged and returned by
 * ToDataTransferObject, and the caption is written directly onto the header.
 */
using System.Xml.Serialization; 
using GUI_Common_Journal.Common; 
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo; 
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.CashregisterInfo {
	public class CashregisterInfoReceiptVM : ServiceReceiptVM, IConvertableViewModel<CashregisterInfoReceipt> {
		public CashregisterInfoReceiptVM(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo.CashregisterInfoReceipt pModel, StandardJournalVM pOwner) : base(pModel, pOwner) {
			this.SetValues(pModel);
			// ReceiptHeader may be null at this point, so the caption is written only when a
			// header exists and is skipped otherwise.
			if(this.ReceiptHeader != null) {
				this.ReceiptHeader.ReceiptCaption = "Cashregister-Info";
			}
		}

		#region Properties
			public CashregisterInfoReceipt Model { get; set; }
		#endregion

		#region Methods
			public void SetValues(CashregisterInfoReceipt pModel) {
				this.Model = pModel;
			}

			public CashregisterInfoReceipt ToDataTransferObject() {
				return this.Model;
			}
		#endregion
	}
}
