/*
 * WPF user control with no logic in this code-behind apart from loading the XAML markup on
 * construction.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.TSE.Connect
{
    /// <summary>
    /// Interaktionslogik für TSEConnectionStateChangedReceiptView.xaml
    /// </summary>
    public partial class TSEConnectionStateChangedReceiptView : UserControl
    {
        public TSEConnectionStateChangedReceiptView()
        {
            // Creates the elements declared in the markup; before this the control is empty.
            InitializeComponent();
        }
    }
}
