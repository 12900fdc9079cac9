/*
 * Code-behind for the single entry view, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Sam4POS.Entries
{
    /// <summary>
    /// Interaction logic for Sam4PosEntryView.xaml
    /// </summary>
    public partial class Sam4PosEntryView : UserControl
    {
        public Sam4PosEntryView()
        {
            InitializeComponent();
        }
    }
}
