/*
 * Code-behind for the payment types view; InitializeComponent loads its XAML markup.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.General.PaymentTypes
{
    using System.Windows.Controls;

    public partial class PaymentTypesView : UserControl
    {
        public PaymentTypesView()
        {
            this.InitializeComponent();
        }
    }
}
