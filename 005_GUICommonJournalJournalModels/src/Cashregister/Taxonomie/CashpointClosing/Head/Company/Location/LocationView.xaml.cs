/*
 * A WPF user control whose code-behind simply initializes the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location
{
    /// <summary>
    /// Interaktionslogik für LocationView.xaml
    /// </summary>
    public partial class LocationView : UserControl
    {
        public LocationView()
        {
            // This call creates the elements described in the markup; without it nothing appears.
            InitializeComponent();
        }
    }
}
