/*
 * Code-behind for the entries list view. When the list's selection changes, it scrolls the
 * selected entry into view as long as the data context is a Sam4PosEntriesVM with items and a
 * selection.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Sam4POS.Entries
{
    /// <summary>
    /// Interaction logic for Sam4PosEntriesView.xaml
    /// </summary>
    public partial class Sam4PosEntriesView : UserControl
    {
        public Sam4PosEntriesView()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Does nothing unless the view model, its items, its selected item and the ListView
        /// element are all present.
        /// </summary>
        private void ShowSelectedItem()
        {
            var vModel = this.DataContext as Sam4PosEntriesVM;
            if (vModel != null && vModel.Items != null && vModel.SelectedItem != null 
                && ListView != null)
            {
                ListView.ScrollIntoView(vModel.SelectedItem);
            }
        }

        private void ListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowSelectedItem();
        }
	}
}
