/*
 * A WPF user control whose code-behind only loads its XAML markup and adds no behavior of its own.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general
{
    /// <summary>
    /// Interaktionslogik für ATransactionLineView.xaml
    /// </summary>
    public partial class ATransactionLineView : UserControl
    {
        public ATransactionLineView()
        {
            // This builds the element tree from the markup; without it the control shows nothing
            // when placed in a view.
            InitializeComponent();
        }
    }
}
