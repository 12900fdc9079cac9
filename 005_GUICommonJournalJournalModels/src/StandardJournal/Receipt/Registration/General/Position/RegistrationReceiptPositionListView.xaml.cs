/*
 * Code-behind for a WPF user control; its constructor does nothing beyond InitializeComponent
 * loading the XAML-defined content.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position
{
    /// <summary>
    /// Interaktionslogik für RegistrationReceiptPositionListView.xaml
    /// </summary>
    public partial class RegistrationReceiptPositionListView : UserControl
    {
        public RegistrationReceiptPositionListView()
        {
            InitializeComponent();
        }
    }
}
