/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * XAML-defined tree.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.BusinessCases
{
    /// <summary>
    /// Interaction logic for BusinessCasesView.xaml
    /// </summary>
    public partial class BusinessCasesView : UserControl
    {
        public BusinessCasesView()
        {
            InitializeComponent();
        }
    }
}
