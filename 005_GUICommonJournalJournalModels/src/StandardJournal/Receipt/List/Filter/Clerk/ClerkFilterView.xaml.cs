/*
 * Code-behind for the clerk filter view; its constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Clerk
{
    /// <summary>
    ///     Interaktionslogik für ClerkFilterView.xaml
    /// </summary>
    public partial class ClerkFilterView
    {
        public ClerkFilterView()
        {
            InitializeComponent();
        }
    }
}
