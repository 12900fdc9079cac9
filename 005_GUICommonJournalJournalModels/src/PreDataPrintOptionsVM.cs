/*
 * Concrete print options type with no members of its own, held in the PreDataOptions slot.
 */
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.
Receipt.Visual {
	public class PreDataPrintOptionsVM : APrintOptionsVM {

		#region constructors

		public PreDataPrintOptionsVM() { }

		#endregion
	}
}
