/*
 * Concrete print options type with no members of its own, held in the PostDataOptions slot.
 */
namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.
Receipt.Visual {
	public class PostDataPrintOptionsVM : APrintOptionsVM {

		#region constructors

		public PostDataPrintOptionsVM() { }

		#endregion
	}
}
