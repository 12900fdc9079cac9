/*
 * WPF user control whose code here does nothing but load its XAML markup when it is constructed.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal
{
    /// <summary>
    /// Interaktionslogik für JournalView.xaml
    /// </summary>
    public partial class JournalView : UserControl
    {
        public JournalView()
        {
            InitializeComponent();
        }
    }
}
