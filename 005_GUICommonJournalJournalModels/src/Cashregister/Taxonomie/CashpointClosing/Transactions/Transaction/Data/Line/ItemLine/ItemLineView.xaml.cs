/*
 * A WPF user control with no code-side behavior; its constructor only instantiates the elements
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine
{
    /// <summary>
    /// Interaktionslogik für ItemLineView.xaml
    /// </summary>
    public partial class ItemLineView : UserControl
    {
        public ItemLineView()
        {
            // This loads the markup and wires its named elements, and it must run before the
            // control is used.
            InitializeComponent();
        }
    }
}
