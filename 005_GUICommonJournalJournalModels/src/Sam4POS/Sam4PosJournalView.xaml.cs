/*
 * Code-behind for the Sam4POS journal view, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Sam4POS
{
    /// <summary>
    /// Interaction logic for Sam4PosJournalView.xaml
    /// </summary>
    public partial class Sam4PosJournalView : UserControl
    {
        public Sam4PosJournalView()
        {
            InitializeComponent();
        }
    }
}
