/*
 * Code-behind for the entry head view, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Sam4POS.Entries.Head
{
    /// <summary>
    /// Interaction logic for HeadView.xaml
    /// </summary>
    public partial class HeadView : UserControl
    {
        public HeadView()
        {
            InitializeComponent();
        }
    }
}
