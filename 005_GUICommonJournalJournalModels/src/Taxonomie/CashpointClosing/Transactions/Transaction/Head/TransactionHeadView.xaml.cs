/*
 * Code-behind for the transaction head view; InitializeComponent loads its XAML markup.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Head
{
    using System.Windows.Controls;

    public partial class TransactionHeadView : UserControl
    {
        public TransactionHeadView()
        {
            this.InitializeComponent();
        }
    }
}
