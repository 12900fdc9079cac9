/*
 * WPF user control; this part of the class only instantiates the content of its XAML markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.StatusClear
{
    /// <summary>
    /// Interaction logic for StatusClearReceiptView.xaml
    /// </summary>
    public partial class StatusClearReceiptView : UserControl
    {
        public StatusClearReceiptView()
        {
            // Loads the markup; the control's child elements are created here.
            InitializeComponent();
        }
    }
}
