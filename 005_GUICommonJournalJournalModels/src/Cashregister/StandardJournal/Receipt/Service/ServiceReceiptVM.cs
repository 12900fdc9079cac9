/*
 * Generic view model for service receipts and base of the TSE receipt view models. It stores the
 * typed ServiceReceipt and sets a "Service" caption, which subclasses overwrite after this
 * constructor returns.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service {
	public class ServiceReceiptVM : AReceiptVM,
		IConvertableViewModel<ServiceReceipt> {

		#region constructor

		public ServiceReceiptVM(ServiceReceipt pModel, StandardJournalVM pOwner)
			: base(pModel, pOwner) {
			// This call binds at compile time to the ServiceReceipt overload, so a subclass's own
			// SetValues overload runs only when that subclass calls it.
			SetValues(pModel);
			SetReceiptCaption("Service", false);
		}

		#endregion


		#region interface

		public ServiceReceipt Model { get; set; }

		public void SetValues(ServiceReceipt pModel) {
			Model = pModel;
		}

		public ServiceReceipt ToDataTransferObject() {
			return Model;
		}

		#endregion

	}
}
