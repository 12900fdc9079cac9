/*
 * Code-behind for the validation message list view, loading its XAML content and keeping
 * SelectionGrid without a selected item.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Message.List
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ValidationMessageListView.xaml
    /// </summary>
    public partial class ValidationMessageListView : UserControl
    {
        public ValidationMessageListView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Every selection is cleared at once, so rows in SelectionGrid never stay selected.
        /// </summary>
        private void Selector_OnSelectionChanged(object pSender, SelectionChangedEventArgs pE)
        {
            SelectionGrid.SelectedItem = null;
        }
    }
}
