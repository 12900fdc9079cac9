using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location.Cashregister {
	/// <summary>
	/// Interaktionslogik für CashregisterView.xaml
	/// </summary>
    public partial class CashregisterView : UserControl
    {

        /// <summary>
        /// Ctor initializing
        /// </summary>
		public CashregisterView() {
			// Controls declared in the XAML exist only after this call.
			this.InitializeComponent();
        }

    }
}
