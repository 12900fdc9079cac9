/*
 * Code-behind for a WPF user control showing aggregated positions; the constructor only loads the
 * XAML-defined layout.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Metadata.AggregatedPositionList
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AggregatedPositionListView.xaml
    /// </summary>
    public partial class AggregatedPositionListView : UserControl
    {
        #region Constructors

        public AggregatedPositionListView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
