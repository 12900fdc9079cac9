/*
 * Code-behind for a WPF user control; the constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Standard.SideDish
{
    /// <summary>
    /// Interaction logic for SideDishPositionsView.xaml
    /// </summary>
    public partial class SideDishPositionsView : UserControl
    {
        public SideDishPositionsView()
        {
            InitializeComponent();
        }
    }
}
