using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.General.Search.Para
{
    /// <summary>
    /// The search input: receipt number, date and table number.
    /// </summary>
    public partial class JournalModelSearchParameterView : UserControl
    {
        public JournalModelSearchParameterView()
        {
            InitializeComponent();
        }
    }
}
