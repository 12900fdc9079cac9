/*
 * Code-behind for a WPF user control; construction only loads the markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Offert
{
    /// <summary>
    /// Interaction logic for OffertPositionView.xaml
    /// </summary>
    public partial class OffertPositionView : UserControl
    {
        public OffertPositionView()
        {
            InitializeComponent();
        }
    }
}
