/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in the
 * matching XAML and holds no logic.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for JournalViewWithAggregatedData.xaml
    /// </summary>
    public partial class JournalViewWithAggregatedData: UserControl
    {
        #region Constructors

        public JournalViewWithAggregatedData()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
