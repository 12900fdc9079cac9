/*
 * WPF user control that defines no behaviour in code; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Split
{
    /// <summary>
    /// Interaction logic for TableSplitReceiptView.xaml
    /// </summary>
    public partial class TableSplitReceiptView : UserControl
    {
        public TableSplitReceiptView()
        {
            // Builds the control's content from the XAML when it is constructed.
            InitializeComponent();
        }
    }
}
