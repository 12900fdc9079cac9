/*
 * A WPF user control with no logic of its own; its constructor only loads the control's XAML
 * markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister
{
    /// <summary>
    /// Interaktionslogik für CashregisterView.xaml
    /// </summary>
    public partial class CashregisterView : UserControl
    {
        public CashregisterView()
        {
            // This loads the markup and connects its named elements; leaving it out leaves the
            // control blank.
            InitializeComponent();
        }
    }
}
