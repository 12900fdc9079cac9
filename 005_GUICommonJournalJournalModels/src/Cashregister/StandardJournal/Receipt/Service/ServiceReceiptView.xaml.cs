/*
 * WPF user control whose constructor here just loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service
{
    /// <summary>
    /// Interaktionslogik für ServiceReceiptView.xaml
    /// </summary>
    public partial class ServiceReceiptView : UserControl
    {
        public ServiceReceiptView()
        {
            // Anything added to this constructor should come after this call, once elements exist.
            InitializeComponent();
        }
    }
}
