/*
 * Code-behind for the drawer state report's XAML view; the constructor only loads the markup via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;


namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ActualDrawerState
{
    /// <summary>
    /// Interaction logic for ActualDrawerStateReportView.xaml
    /// </summary>
    public partial class ActualDrawerStateReportView : UserControl
    {
        public ActualDrawerStateReportView()
        {
            InitializeComponent();
        }
    }
}
