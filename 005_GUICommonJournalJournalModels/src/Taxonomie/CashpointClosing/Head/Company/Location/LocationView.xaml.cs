using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head.Company.Location {
	/// <summary>
	/// Interaktionslogik für LocationView.xaml
	/// </summary>
    public partial class LocationView : UserControl
    {

        /// <summary>
        /// Ctor initializing
        /// </summary>
        public LocationView() {
            // Controls declared in the XAML exist only after this call.
            this.InitializeComponent();
        }

    }
}
