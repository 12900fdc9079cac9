/*
 * WPF code-behind whose only work in this part is loading the cash-flow table layout from its
 * XAML.
 */
namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow
{
    /// <summary>
    /// Interaction logic for CashflowTableView.xaml
    /// </summary>
    public partial class CashflowTableView
    {
        public CashflowTableView()
        {
            // Builds the elements declared in the XAML; named elements stay null until this call
            // returns.
            this.InitializeComponent();
        }
    }
}
