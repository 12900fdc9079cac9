/*
 * Code-behind for the date filter view; the constructor only loads its XAML-defined layout via
 * InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.DateFilter
{
    /// <summary>
    ///     Interaktionslogik für DateFilterControl.xaml
    /// </summary>
    public partial class DateFilterView
    {
        public DateFilterView()
        {
            InitializeComponent();
        }

    }
}
