/*
 * Code-behind for a WPF user control whose only logic is loading its XAML layout through
 * InitializeComponent in the constructor.
 */
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PayinPayout.In;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PayinPayout.general
{
    /// <summary>
    /// Interaction logic for APayinPayoutReceiptView.xaml
    /// </summary>
    public partial class APayinPayoutReceiptView : UserControl
    {
        public APayinPayoutReceiptView()
        {
            InitializeComponent();
        }
    }
}
