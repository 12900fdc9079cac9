/*
 * Code-behind for the correction invoice's WPF user control; its constructor does nothing but load
 * the XAML layout.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Invoice.InvoiceCorrection
{
    /// <summary>
    /// Interaction logic for CorrectionTableInvoiceView.xaml
    /// </summary>
    public partial class CorrectionTableInvoiceView : UserControl
    {
        public CorrectionTableInvoiceView()
        {
            InitializeComponent();
        }
    }
}
