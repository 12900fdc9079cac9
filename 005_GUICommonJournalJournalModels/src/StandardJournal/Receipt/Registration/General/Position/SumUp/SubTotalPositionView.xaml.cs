/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent to load the
 * markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.SumUp
{
    /// <summary>
    /// Interaction logic for SubTotalPositionView.xaml
    /// </summary>
    public partial class SubTotalPositionView : UserControl
    {
        public SubTotalPositionView()
        {
            InitializeComponent();
        }
    }
}
