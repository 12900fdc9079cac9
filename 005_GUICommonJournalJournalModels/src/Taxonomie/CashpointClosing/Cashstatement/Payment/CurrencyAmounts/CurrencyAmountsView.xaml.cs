/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent to load the
 * markup-defined content.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.CurrencyAmounts
{
    /// <summary>
    /// Interaction logic for CurrencyAmountsView.xaml
    /// </summary>
    public partial class CurrencyAmountsView : UserControl
    {
        public CurrencyAmountsView()
        {
            InitializeComponent();
        }
    }
}
