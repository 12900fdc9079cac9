using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General
{
    /// <summary>
    /// The choice of the table to show.
    /// </summary>
    public partial class TableSelectionContentpart : UserControl
    {
        public TableSelectionContentpart()
        {
            InitializeComponent();
        }
    }
}
