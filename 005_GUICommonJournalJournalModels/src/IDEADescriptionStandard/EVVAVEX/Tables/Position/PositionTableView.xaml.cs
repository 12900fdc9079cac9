/*
 * Code-behind for the position table view; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Position
{
	/// <summary>
	/// Interaktionslogik für PositionTableView.xaml
	/// </summary>
	public partial class PositionTableView : UserControl
	{
		#region procedures

		public PositionTableView()
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
