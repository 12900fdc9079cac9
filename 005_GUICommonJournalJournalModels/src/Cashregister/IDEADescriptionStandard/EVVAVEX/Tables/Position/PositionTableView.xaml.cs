/*
 * WPF code-behind that only loads the position table's layout from its XAML.
 */
namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position
{
    /// <summary>
    /// Interaction logic for PositionTableView.xaml
    /// </summary>
    public partial class PositionTableView
    {
        public PositionTableView()
        {
            // Creates the declared elements and assigns named ones to their fields before the view
            // is shown.
            this.InitializeComponent();
        }
    }
}
