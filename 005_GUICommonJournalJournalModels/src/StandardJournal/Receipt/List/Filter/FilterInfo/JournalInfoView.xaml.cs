/*
 * Code-behind for the journal info view; the constructor only loads its XAML-defined layout via
 * InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.FilterInfo
{
    /// <summary>
    ///     Interaktionslogik für JournalInfoView.xaml
    /// </summary>
    public partial class JournalInfoView
    {
        public JournalInfoView()
        {
            InitializeComponent();
        }

    }
}
