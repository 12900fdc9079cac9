/*
 * Code-behind for the item line view; InitializeComponent loads its XAML markup into the control.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine
{
    using System.Windows.Controls;

    public partial class ItemLineView : UserControl
    {
        public ItemLineView()
        {
            this.InitializeComponent();
        }
    }
}
