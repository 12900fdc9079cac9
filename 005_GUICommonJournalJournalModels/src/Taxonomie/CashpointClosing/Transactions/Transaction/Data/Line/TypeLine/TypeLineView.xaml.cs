/*
 * Code-behind for the type line view; InitializeComponent loads its XAML markup.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.TypeLine
{
    using System.Windows.Controls;

    public partial class TypeLineView : UserControl
    {
        public TypeLineView()
        {
            this.InitializeComponent();
        }
    }
}
