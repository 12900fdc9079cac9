/*
 * WPF user control with no behavior of its own; its look comes from the paired markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Order
{
    /// <summary>
    /// Interaction logic for OrderReceiptView.xaml
    /// </summary>
    public partial class OrderReceiptView : UserControl
    {
        public OrderReceiptView()
        {
            // Generated from the XAML, this call creates the control's elements; omitting it
            // leaves it blank.
            InitializeComponent();
        }
    }
}
