/*
 * WPF user control whose code-behind only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Ticket
{
    /// <summary>
    /// Interaction logic for TicketReceiptView.xaml
    /// </summary>
    public partial class TicketReceiptView : UserControl
    {
        public TicketReceiptView()
        {
            // Creates the elements from the XAML; without it the control would render empty.
            InitializeComponent();
        }
    }
}
