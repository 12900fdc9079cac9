using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions
{
    /// <summary>
    /// Interaction logic for VatDefinitionsView.xaml
    /// </summary>
    public partial class VatDefinitionsView : UserControl
    {
        /// <summary>
        /// Ctor initializing
        /// </summary>
        public VatDefinitionsView()
        {
            // Controls declared in the XAML exist only after this call.
            this.InitializeComponent();
        }
    }
}
