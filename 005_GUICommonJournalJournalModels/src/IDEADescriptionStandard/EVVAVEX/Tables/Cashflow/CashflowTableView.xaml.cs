/*
 * Code-behind for the cash-flow table view; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow
{
	/// <summary>
	/// Interaktionslogik für CashflowTableView.xaml
	/// </summary>
	public partial class CashflowTableView : UserControl
	{
		#region procedures

		public CashflowTableView()
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
