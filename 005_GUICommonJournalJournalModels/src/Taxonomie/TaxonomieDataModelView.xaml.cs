/*
 * Code-behind for the taxonomy data model view; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie
{
	/// <summary>
	/// Interaktionslogik für TaxonomieDataModelView.xaml
	/// </summary>
	public partial class TaxonomieDataModelView : UserControl
	{
		#region procedures

		public TaxonomieDataModelView()
		{
			this.InitializeComponent();
		}

		#endregion
	}
}
