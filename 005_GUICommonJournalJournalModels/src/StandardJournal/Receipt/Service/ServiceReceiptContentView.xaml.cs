/*
 * Code-behind for the service receipt content control; its constructor only runs
 * InitializeComponent to build the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Service
{
    /// <summary>
    /// Interaktionslogik für ServiceReceiptContentView.xaml
    /// </summary>
    public partial class ServiceReceiptContentView : UserControl
    {
        public ServiceReceiptContentView()
        {
            InitializeComponent();
        }
    }
}
