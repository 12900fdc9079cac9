/*
 * Code-behind for a WPF user control; the constructor does nothing beyond loading the XAML content
 * with InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement
{
    /// <summary>
    /// Interaction logic for CashstatementView.xaml
    /// </summary>
    public partial class CashstatementView : UserControl
    {
        public CashstatementView()
        {
            InitializeComponent();
        }
    }
}
