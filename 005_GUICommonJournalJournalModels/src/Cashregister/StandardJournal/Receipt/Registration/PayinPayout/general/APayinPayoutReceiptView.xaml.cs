/*
 * Code-behind for a WPF user control that only loads its XAML layout and adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.PayinPayout.general
{
    /// <summary>
    /// Interaction logic for APayinPayoutReceiptView.xaml
    /// </summary>
    public partial class APayinPayoutReceiptView : UserControl
    {
        public APayinPayoutReceiptView()
        {
            // Loads the matching XAML into this instance; fields for any named elements stay null
            // until it runs.
            InitializeComponent();
        }
    }
}
