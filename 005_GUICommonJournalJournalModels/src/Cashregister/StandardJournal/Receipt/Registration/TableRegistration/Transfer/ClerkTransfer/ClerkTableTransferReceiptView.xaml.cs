/*
 * WPF user control whose code-behind does nothing but load its XAML, which holds all layout and
 * bindings.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.ClerkTransfer
{
    /// <summary>
    /// Interaction logic for ClerkTableTransferReceiptView.xaml
    /// </summary>
    public partial class ClerkTableTransferReceiptView : UserControl
    {
        public ClerkTableTransferReceiptView()
        {
            // Without this call the control would show none of its XAML content.
            InitializeComponent();
        }
    }
}
