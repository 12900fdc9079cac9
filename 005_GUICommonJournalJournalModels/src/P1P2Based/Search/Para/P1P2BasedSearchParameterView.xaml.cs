/*
 * Code-behind for the P1P2 search parameter view, which only calls InitializeComponent to load the
 * layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.General.Search;
using GUI_Common_Journal.JournalModels.General.Search.Para;
using GUI_Common_Journal.JournalModels.P1P2Based.Element.Record;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Search.Para
{
    /// <summary>
    /// Interaction logic for P1P2BasedSearchParameterView.xaml
    /// </summary>
    public partial class P1P2BasedSearchParameterView : UserControl
    {



        public P1P2BasedSearchParameterView()
        {
            InitializeComponent();
        }



    }

}
