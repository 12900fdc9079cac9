/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Link
{
    /// <summary>
    /// Interaktionslogik für LinkPLUPositionView.xaml
    /// </summary>
    public partial class LinkPluPositionView : UserControl
    {
        public LinkPluPositionView()
        {
            InitializeComponent();
        }
    }
}
