/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Standard
{
    /// <summary>
    /// Interaktionslogik für SimplePLUPositionView.xaml
    /// </summary>
    public partial class SimplePluPositionView : UserControl
    {
        public SimplePluPositionView()
        {
            InitializeComponent();
        }
    }
}
