/*
 * Code-behind for the hour filter view; the constructor only loads its XAML-defined layout via
 * InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ByHourFilter
{
    /// <summary>
    ///     Interaktionslogik für ByHourFilterView.xaml
    /// </summary>
    public partial class ByHourFilterView
    {
        public ByHourFilterView()
        {
            InitializeComponent();
        }

    }
}
