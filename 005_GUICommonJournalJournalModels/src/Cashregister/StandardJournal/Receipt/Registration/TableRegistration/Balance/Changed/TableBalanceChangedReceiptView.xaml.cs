/*
 * WPF user control whose code-behind only loads its XAML, so layout and bindings are defined
 * there.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Balance.Changed
{
    /// <summary>
    /// Interaction logic for TableBalanceChangedReceiptView.xaml
    /// </summary>
    public partial class TableBalanceChangedReceiptView : UserControl
    {
        public TableBalanceChangedReceiptView()
        {
            // Loads the paired XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
