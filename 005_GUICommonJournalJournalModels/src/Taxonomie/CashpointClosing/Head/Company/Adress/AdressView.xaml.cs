/*
 * Code-behind for a WPF user control whose constructor only loads the XAML layout via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Adress
{
    /// <summary>
    /// Interaction logic for AdressView.xaml
    /// </summary>
    public partial class AdressView : UserControl
    {
        public AdressView()
        {
            InitializeComponent();
        }
    }
}
