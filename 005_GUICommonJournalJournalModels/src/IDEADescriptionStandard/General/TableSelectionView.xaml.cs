/*
 * Code-behind for the table selection view, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General
{
    /// <summary>
    /// Interaction logic for TableSelectionView.xaml
    /// </summary>
    public partial class TableSelectionView : UserControl
    {
        public TableSelectionView()
        {
            InitializeComponent();
        }
    }
}
