/*
 * Code-behind for the EVVAVEX data model view; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX
{
	/// <summary>
	/// Interaktionslogik für EVVAVEXDataModelView.xaml
	/// </summary>
	public partial class EVVAVEXDataModelView : UserControl
	{
		#region procedures

		public EVVAVEXDataModelView()
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
