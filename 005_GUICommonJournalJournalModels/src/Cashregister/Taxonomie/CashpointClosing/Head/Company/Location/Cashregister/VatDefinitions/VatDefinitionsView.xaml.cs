/*
 * A WPF user control whose code-behind adds no behavior; its constructor just applies the layout
 * declared in its XAML file.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister.VatDefinitions
{
    /// <summary>
    /// Interaktionslogik für VatDefinitionsView.xaml
    /// </summary>
    public partial class VatDefinitionsView : UserControl
    {
        public VatDefinitionsView()
        {
            // This builds the visual content from the markup, so it must run before the control is
            // displayed.
            InitializeComponent();
        }
    }
}
