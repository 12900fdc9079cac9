/*
 * Code-behind for a single transaction's view; InitializeComponent loads its XAML markup.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction
{
    using System.Windows.Controls;

    public partial class TransactionView : UserControl
    {
        public TransactionView()
        {
            this.InitializeComponent();
        }

    }
}
