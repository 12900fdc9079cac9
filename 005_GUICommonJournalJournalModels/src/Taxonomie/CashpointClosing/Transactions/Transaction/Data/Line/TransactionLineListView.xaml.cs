/*
 * Code-behind for the view that lists transaction lines; InitializeComponent loads its XAML
 * markup.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line
{
    using System.Windows.Controls;

    public partial class TransactionLineListView : UserControl
    {
        public TransactionLineListView()
        {
            this.InitializeComponent();
        }
    }
}
