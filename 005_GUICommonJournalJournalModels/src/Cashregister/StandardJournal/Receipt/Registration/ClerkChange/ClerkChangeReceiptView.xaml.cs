/*
 * WPF user control code-behind with no logic; all content and layout come from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.ClerkChange
{
    /// <summary>
    /// Interaction logic for ClerkChangeReceiptView.xaml
    /// </summary>
    public partial class ClerkChangeReceiptView : UserControl
    {
        public ClerkChangeReceiptView()
        {
            // Loads the paired XAML; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
