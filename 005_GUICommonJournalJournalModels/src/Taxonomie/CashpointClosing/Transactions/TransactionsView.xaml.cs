/*
 * Code-behind for the transactions list view; InitializeComponent loads its XAML markup.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions
{
    using System.Windows.Controls;

    public partial class TransactionsView : UserControl
    {
        public TransactionsView()
        {
            this.InitializeComponent();
        }
    }
}
