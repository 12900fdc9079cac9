/*
 * Code-behind for the ticket receipt's XAML view; the constructor only calls InitializeComponent
 * to build the controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Ticket
{
    /// <summary>
    /// Interaction logic for TicketReceiptView.xaml
    /// </summary>
    public partial class TicketReceiptView : UserControl
    {
        public TicketReceiptView()
        {
            InitializeComponent();
        }
    }
}
