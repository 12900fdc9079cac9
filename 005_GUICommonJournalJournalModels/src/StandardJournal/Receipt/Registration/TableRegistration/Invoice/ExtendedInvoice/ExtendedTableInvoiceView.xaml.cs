/*
 * Code-behind for the extended table invoice's WPF user control; the constructor only loads the
 * XAML layout.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Invoice.ExtendedInvoice
{
    /// <summary>
    /// Interaction logic for ExtendedTableInvoiceView.xaml
    /// </summary>
    public partial class ExtendedTableInvoiceView : UserControl
    {
        public ExtendedTableInvoiceView()
        {
            InitializeComponent();
        }
    }
}
