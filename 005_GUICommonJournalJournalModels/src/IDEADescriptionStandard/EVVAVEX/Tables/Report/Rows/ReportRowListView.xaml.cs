/*
 * Code-behind for the report row list view, which only loads its XAML-defined layout when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Report.Rows
{
    /// <summary>
    /// Interaction logic for ReportRowListView.xaml
    /// </summary>
    public partial class ReportRowListView : UserControl
    {
        public ReportRowListView()
        {
            InitializeComponent();
        }
    }
}
