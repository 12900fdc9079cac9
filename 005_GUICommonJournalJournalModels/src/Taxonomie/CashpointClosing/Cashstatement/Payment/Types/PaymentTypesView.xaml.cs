/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent to build its
 * XAML content.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.Types
{
    /// <summary>
    /// Interaction logic for PaymentTypesView.xaml
    /// </summary>
    public partial class PaymentTypesView : UserControl
    {
        public PaymentTypesView()
        {
            InitializeComponent();
        }
    }
}
