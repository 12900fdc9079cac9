/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing
{
    /// <summary>
    /// Interaction logic for CashpointClosingView.xaml
    /// </summary>
    public partial class CashpointClosingView : UserControl
    {
        public CashpointClosingView()
        {
            InitializeComponent();
        }
    }
}
