/*
 * WPF code-behind for the cash-flow row list; this part adds nothing beyond building the view from
 * its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow.Rows
{
    /// <summary>
    /// Interaction logic for CashflowRowListView.xaml
    /// </summary>
    public partial class CashflowRowListView
    {
        public CashflowRowListView()
        {
            // Must run first in the constructor, since any later code touching named elements
            // needs the tree this builds.
            this.InitializeComponent();
        }
    }
}
