/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent to load the
 * markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Plu.Elements
{
    /// <summary>
    /// Interaction logic for PluNumberView.xaml
    /// </summary>
    public partial class PluNumberView : UserControl
    {
        public PluNumberView()
        {
            InitializeComponent();
        }
    }
}
