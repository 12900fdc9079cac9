/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Return
{
    /// <summary>
    /// Interaction logic for ReturnPositionView.xaml
    /// </summary>
    public partial class ReturnPositionView : UserControl
    {
        public ReturnPositionView()
        {
            InitializeComponent();
        }
    }
}
