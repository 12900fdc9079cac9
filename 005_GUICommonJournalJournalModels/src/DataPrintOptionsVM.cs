/*
 * Concrete print options type with no members of its own, held in the DataOptions slot.
 */
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.
Receipt.Visual {
	public class DataPrintOptionsVM : APrintOptionsVM {

		#region constructors

		public DataPrintOptionsVM() { }

		#endregion
	}
}
