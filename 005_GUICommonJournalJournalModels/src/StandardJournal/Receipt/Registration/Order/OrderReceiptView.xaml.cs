/*
 * Code-behind for the order receipt UserControl; its constructor only runs InitializeComponent to
 * build the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Order
{
    /// <summary>
    /// Interaktionslogik für OrderReceiptView.xaml
    /// </summary>
    public partial class OrderReceiptView : UserControl
    {
        public OrderReceiptView()
        {
            InitializeComponent();
        }
    }
}
