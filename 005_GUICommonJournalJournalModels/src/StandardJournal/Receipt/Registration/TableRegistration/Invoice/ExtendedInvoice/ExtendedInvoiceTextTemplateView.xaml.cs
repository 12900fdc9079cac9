/*
 * Code-behind for a WPF user control; it has no logic beyond loading its XAML layout in the
 * constructor.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Invoice.ExtendedInvoice
{
    /// <summary>
    /// Interaction logic for ExtendedInvoiceTextTemplateView.xaml
    /// </summary>
    public partial class ExtendedInvoiceTextTemplateView : UserControl
    {
        public ExtendedInvoiceTextTemplateView()
        {
            InitializeComponent();
        }
    }
}
