/*
 * WPF user control whose constructor only loads its XAML; the display is defined there.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Invoice
{
    /// <summary>
    /// Interaction logic for TableInvoiceView.xaml
    /// </summary>
    public partial class TableInvoiceView : UserControl
    {
        public TableInvoiceView()
        {
            // Creates the elements declared in the XAML so the control renders.
            InitializeComponent();
        }
    }
}
