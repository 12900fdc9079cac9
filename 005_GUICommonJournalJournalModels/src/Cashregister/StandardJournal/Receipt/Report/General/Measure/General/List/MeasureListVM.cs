namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.List {
    /// <summary>
    /// A plain list of measure view models.
    /// </summary>
    public class MeasureListVM : ListVM<AMeasureVM> {
    }
}
