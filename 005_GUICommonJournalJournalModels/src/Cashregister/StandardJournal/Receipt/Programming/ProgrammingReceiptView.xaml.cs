/*
 * WPF user control with no logic in this part beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Programming
{
    /// <summary>
    /// Interaction logic for ProgrammingReceiptView.xaml
    /// </summary>
    public partial class ProgrammingReceiptView : UserControl
    {
        public ProgrammingReceiptView()
        {
            // Named elements from the markup are null until this call has run.
            InitializeComponent();
        }
    }
}
