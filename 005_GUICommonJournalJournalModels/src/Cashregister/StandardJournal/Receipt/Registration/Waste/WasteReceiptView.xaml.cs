/*
 * Code-behind for a WPF user control; its content is declared entirely in the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Waste
{
    /// <summary>
    /// Interaction logic for WasteReceiptView.xaml
    /// </summary>
    public partial class WasteReceiptView : UserControl
    {
        public WasteReceiptView()
        {
            // Builds the XAML-defined visual tree for this instance; it must be the constructor's
            // first step.
            InitializeComponent();
        }
    }
}
