/*
 * Abstract base for receipt view models whose printing is configured in three parts: options
 * before the data, for the data and after it. Only DataOptions raises a change notification; the
 * other two are plain auto-properties.
 */
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.
Receipt.Visual {
	public abstract class VisualConfigurableReceiptVM : ABaseVM {
		
		#region members

		private DataPrintOptionsVM mDataPrintOptions;

		#endregion

		public PostDataPrintOptionsVM PostDataOptions { get; set; }

		public PreDataPrintOptionsVM PreDataOptions { get; set; }

		public DataPrintOptionsVM DataOptions {
			get { return mDataPrintOptions; }
			set {
				mDataPrintOptions = value;
				ThrowPropertyChangedEvent("DataOptions");
			}
		}

		#region constructors

		protected VisualConfigurableReceiptVM() { }

		#endregion
	}
}
