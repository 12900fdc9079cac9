using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company {
	/// <summary>
	/// Interaktionslogik für CompanyView.xaml
	/// </summary>
    public partial class CompanyView : UserControl {

        /// <summary>
        /// Ctor initializing
        /// </summary>
		public CompanyView() {
			// Controls declared in the XAML exist only after this call.
			this.InitializeComponent();
        }

    }
}
