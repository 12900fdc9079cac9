/*
 * Code-behind for a WPF user control whose constructor only loads its XAML content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.HalfPint
{
    /// <summary>
    /// Interaktionslogik für HalfPintPositionView.xaml
    /// </summary>
    public partial class HalfPintPositionView : UserControl
    {
        public HalfPintPositionView()
        {
            InitializeComponent();
        }
    }
}
