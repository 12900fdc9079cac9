/*
 * Code-behind for a WPF user control; its constructor just runs InitializeComponent to load the
 * XAML-defined elements.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.Types
{
    /// <summary>
    /// Interaction logic for PaymentTypeView.xaml
    /// </summary>
    public partial class PaymentTypeView : UserControl
    {
        public PaymentTypeView()
        {
            InitializeComponent();
        }
    }
}
