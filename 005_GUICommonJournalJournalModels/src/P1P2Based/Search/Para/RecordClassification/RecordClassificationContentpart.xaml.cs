using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.P1P2Based.Search.Para.RecordClassification
{
    /// <summary>
    /// P1 and P2 of the record classification to search for, as hex.
    /// </summary>
    public partial class RecordClassificationContentpart : UserControl
    {
        public RecordClassificationContentpart()
        {
            InitializeComponent();
        }
    }
}
