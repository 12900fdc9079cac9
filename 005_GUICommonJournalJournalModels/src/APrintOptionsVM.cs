/*
 * Empty abstract base shared by the pre-data, data and post-data print option view models.
 */
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.
Receipt.Visual {
	public abstract class APrintOptionsVM : ABaseVM {
		protected APrintOptionsVM() {
		}
	}
}
