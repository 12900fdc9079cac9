/*
 * Holds price-level view models in an observable collection that notifies bound views of changes.
 */
using System.Collections.ObjectModel;


namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.PluReport.Elements {
	public class PriceLevelListVM : ObservableCollection<ReportPluPriceLevelVM> {
	}
}
