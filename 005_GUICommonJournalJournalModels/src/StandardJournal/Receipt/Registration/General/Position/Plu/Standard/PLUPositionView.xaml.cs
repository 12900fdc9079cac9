/*
 * Code-behind for a WPF user control; its constructor does nothing but load the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Standard
{
    /// <summary>
    /// Interaction logic for PLUPositionView.xaml
    /// </summary>
    public partial class PLUPositionView : UserControl
    {
        public PLUPositionView()
        {
            InitializeComponent();
        }
    }
}
