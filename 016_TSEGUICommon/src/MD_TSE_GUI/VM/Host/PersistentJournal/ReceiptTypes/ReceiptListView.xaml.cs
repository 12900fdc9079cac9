/*
 * WPF user control code-behind whose size-change handler selects the list's last entry and scrolls
 * it into view.
 */
using System.Windows;
using System.Windows.Controls;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes
{
    public partial class ReceiptListView : UserControl
    {
        public ReceiptListView()
        {
            InitializeComponent();
        }

        private void SizeChangedHandler(object sender, SizeChangedEventArgs e)
        {
            // With three items this selects index 2; an empty list gives -1, meaning no selection.
            List.SelectedIndex = List.Items.Count - 1;
            List.ScrollIntoView(List.SelectedItem);
        }
    }
}
