/*
 * Code-behind for a WPF user control listing tax rates; the constructor only loads the layout from
 * XAML.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Metadata
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TaxrateListView.xaml
    /// </summary>
    public partial class TaxrateListView : UserControl
    {
        #region Constructors

        public TaxrateListView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
