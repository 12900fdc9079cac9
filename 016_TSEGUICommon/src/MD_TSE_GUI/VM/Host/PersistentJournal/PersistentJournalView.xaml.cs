/*
 * WPF user control code-behind whose constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace MD_TSE_GUI.VM.Host.PersistentJournal
{
    public partial class PersistentJournalView : UserControl
    {
        public PersistentJournalView()
        {
            InitializeComponent();
        }
    }
}
