/*
 * Code-behind for the P1P2 searcher view, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Search
{
    /// <summary>
    /// Interaction logic for P1P2BasedSearcherView.xaml
    /// </summary>
    public partial class P1P2BasedSearcherView : UserControl
    {
        public P1P2BasedSearcherView()
        {
            InitializeComponent();
        }
    }
}
