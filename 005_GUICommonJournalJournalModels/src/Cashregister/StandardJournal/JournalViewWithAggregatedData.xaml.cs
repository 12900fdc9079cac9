/*
 * WPF user control; this part of the class only builds the control from its XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal
{
    /// <summary>
    /// Interaktionslogik für JournalViewWithAggregatedData.xaml
    /// </summary>
    public partial class JournalViewWithAggregatedData : UserControl
    {
        public JournalViewWithAggregatedData()
        {
            // The elements declared in the markup exist only after this call returns.
            InitializeComponent();
        }
    }
}
