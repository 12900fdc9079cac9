/*
 * Code-behind for the table split receipt's XAML view; the constructor just loads the markup with
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Split
{
    /// <summary>
    /// Interaction logic for TableSplitReceiptView.xaml
    /// </summary>
    public partial class TableSplitReceiptView : UserControl
    {
        public TableSplitReceiptView()
        {
            InitializeComponent();
        }
    }
}
