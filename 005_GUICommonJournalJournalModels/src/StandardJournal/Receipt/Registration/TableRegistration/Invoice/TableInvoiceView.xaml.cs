/*
 * Code-behind for the table invoice's WPF user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Invoice
{
    /// <summary>
    /// Interaction logic for TableInvoiceView.xaml
    /// </summary>
    public partial class TableInvoiceView : UserControl
    {
        public TableInvoiceView()
        {
            InitializeComponent();
        }
    }
}
