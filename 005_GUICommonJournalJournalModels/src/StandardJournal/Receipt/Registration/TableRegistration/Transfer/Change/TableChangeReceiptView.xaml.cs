/*
 * Code-behind for the table change receipt's WPF user control; the constructor only loads the XAML
 * layout.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Change
{
    /// <summary>
    /// Interaction logic for TableChangeReceiptView.xaml
    /// </summary>
    public partial class TableChangeReceiptView : UserControl
    {
        public TableChangeReceiptView()
        {
            InitializeComponent();
        }
    }
}
