/*
 * Code-behind for the changed table balance receipt's WPF user control; the constructor only loads
 * the XAML layout.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Balance.Changed
{
    /// <summary>
    /// Interaction logic for TableBalanceChangedReceiptView.xaml
    /// </summary>
    public partial class TableBalanceChangedReceiptView : UserControl
    {
        public TableBalanceChangedReceiptView()
        {
            InitializeComponent();
        }
    }
}
