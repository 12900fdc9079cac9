/*
 * WPF user control that only loads its XAML, so any change to its layout belongs there.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Change
{
    /// <summary>
    /// Interaction logic for TableChangeReceiptView.xaml
    /// </summary>
    public partial class TableChangeReceiptView : UserControl
    {
        public TableChangeReceiptView()
        {
            // Loads the XAML; code added here should come after this call.
            InitializeComponent();
        }
    }
}
