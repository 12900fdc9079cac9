/*
 * Code-behind for the table balance receipt's WPF user control; the constructor just loads its
 * XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Balance
{
    /// <summary>
    /// Interaction logic for TableBalanceReceiptView.xaml
    /// </summary>
    public partial class TableBalanceReceiptView : UserControl
    {
        public TableBalanceReceiptView()
        {
            InitializeComponent();
        }
    }
}
