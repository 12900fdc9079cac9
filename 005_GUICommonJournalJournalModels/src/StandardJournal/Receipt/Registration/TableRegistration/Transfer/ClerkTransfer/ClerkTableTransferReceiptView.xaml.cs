/*
 * Code-behind for the clerk table transfer receipt's XAML view; the constructor only calls
 * InitializeComponent to load the markup-defined controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.ClerkTransfer
{
    /// <summary>
    /// Interaction logic for ClerkTableTransferReceiptView.xaml
    /// </summary>
    public partial class ClerkTableTransferReceiptView : UserControl
    {
        public ClerkTableTransferReceiptView()
        {
            InitializeComponent();
        }
    }
}
