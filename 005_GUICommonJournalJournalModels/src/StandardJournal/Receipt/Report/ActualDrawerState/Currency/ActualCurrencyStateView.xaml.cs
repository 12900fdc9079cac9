/*
 * Code-behind for the per-currency drawer state XAML view; the constructor only calls
 * InitializeComponent to build its controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ActualDrawerState.Currency
{
    /// <summary>
    /// Interaction logic for ActualCurrencyStateView.xaml
    /// </summary>
    public partial class ActualCurrencyStateView : UserControl
    {
        public ActualCurrencyStateView()
        {
            InitializeComponent();
        }
    }
}
