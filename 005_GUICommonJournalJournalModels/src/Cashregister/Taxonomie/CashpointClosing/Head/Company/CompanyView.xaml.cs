/*
 * A WPF user control whose code-behind does nothing but load its XAML markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company
{
    /// <summary>
    /// Interaktionslogik für CompanyView.xaml
    /// </summary>
    public partial class CompanyView : UserControl
    {
        public CompanyView()
        {
            // This call builds the control's element tree from the markup; without it the control
            // renders empty.
            InitializeComponent();
        }
    }
}
