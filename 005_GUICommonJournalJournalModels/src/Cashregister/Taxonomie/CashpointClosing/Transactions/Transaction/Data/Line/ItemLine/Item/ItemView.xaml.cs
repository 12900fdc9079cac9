/*
 * A WPF user control whose code-behind holds no logic beyond loading the layout from its XAML
 * file.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine.Item
{
    /// <summary>
    /// Interaktionslogik für ItemView.xaml
    /// </summary>
    public partial class ItemView : UserControl
    {
        public ItemView()
        {
            // This builds the control's content from the markup; removing it leaves an empty
            // control.
            InitializeComponent();
        }
    }
}
