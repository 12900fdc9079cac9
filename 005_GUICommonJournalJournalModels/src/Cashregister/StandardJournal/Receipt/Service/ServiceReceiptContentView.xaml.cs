/*
 * WPF user control; this code-behind adds no behaviour and only loads its XAML markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service
{
    /// <summary>
    /// Interaktionslogik für ServiceReceiptContentView.xaml
    /// </summary>
    public partial class ServiceReceiptContentView : UserControl
    {
        public ServiceReceiptContentView()
        {
            // Builds the element tree that the markup declares for this control.
            InitializeComponent();
        }
    }
}
