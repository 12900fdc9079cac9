/*
 * WPF user control whose code-behind just loads its XAML markup and adds no logic of its own.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Balance
{
    /// <summary>
    /// Interaction logic for TableBalanceReceiptView.xaml
    /// </summary>
    public partial class TableBalanceReceiptView : UserControl
    {
        public TableBalanceReceiptView()
        {
            // Builds the visual tree from the XAML before the control is used.
            InitializeComponent();
        }
    }
}
