/*
 * Wraps a ProgrammingReceipt for display. It gives the receipt a fixed caption, an orange-red
 * colour, and its content lines joined into one bindable string.
 */
using System.Windows.Media;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Programming;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Programming {
	public class ProgrammingReceiptVM : AReceiptVM, IConvertableViewModel<ProgrammingReceipt> {

		#region members

		private string mContentAsString;

		#endregion

		#region constructor

		protected internal ProgrammingReceiptVM(ProgrammingReceipt pModel,
			StandardJournalVM pOwner)
			: base(pModel, pOwner) {
			SetReceiptCaption("Programmierbon", false);
			Color = new SolidColorBrush(Colors.OrangeRed);
			SetValues(pModel);
		}

		#endregion

		public string ContentAsString {
			get { return mContentAsString; }
			set {
				mContentAsString = value;
				ThrowPropertyChangedEvent("ContentAsString");
			}
		}

		#region interface

		public ProgrammingReceipt Model { get; set; }

		/// <summary>
		/// A null model is replaced by an empty ProgrammingReceipt, so Model is never null
		/// afterwards. Null or empty lines are skipped, and each kept line gets a trailing newline:
		/// Content {"A", "", "B"} yields "A\nB\n". Each append goes through the setter, so one
		/// change notification is raised per line.
		/// </summary>
		public void SetValues(ProgrammingReceipt pModel) {
			if (pModel == null) {
				pModel = new ProgrammingReceipt();
			}
			Model = pModel;
			if (Model.Content != null) {
				foreach (string v in Model.Content) {
					if (!string.IsNullOrEmpty(v)) {
						ContentAsString += v + "\n";
					}
				}
			}
		}

		public ProgrammingReceipt ToDataTransferObject() {
			return Model;
		}

		#endregion
	}
}
