/*
 * Code-behind for a WPF user control whose constructor just loads its XAML content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.BusinessCases
{
    /// <summary>
    /// Interaction logic for BusinessCaseView.xaml
    /// </summary>
    public partial class BusinessCaseView : UserControl
    {
        public BusinessCaseView()
        {
            InitializeComponent();
        }
    }
}
