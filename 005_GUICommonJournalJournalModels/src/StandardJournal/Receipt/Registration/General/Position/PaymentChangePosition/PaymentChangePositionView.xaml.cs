/*
 * Code-behind for a WPF user control whose constructor does nothing beyond loading its XAML
 * content.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.PaymentChangePosition
{
    /// <summary>
    /// Interaktionslogik für PaymentChangePositionView.xaml
    /// </summary>
    public partial class PaymentChangePositionView : UserControl
    {
        public PaymentChangePositionView()
        {
            InitializeComponent();
        }
    }
}
