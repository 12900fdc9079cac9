/*
 * WPF code-behind for the position row list; all of its layout and bindings live in the matching
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position.Rows
{
    /// <summary>
    /// Interaction logic for PositionRowListView.xaml
    /// </summary>
    public partial class PositionRowListView
    {
        public PositionRowListView()
        {
            // Loads the XAML markup into this instance; code added to this constructor should come
            // after this call.
            this.InitializeComponent();
        }
    }
}
