using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Head {
	/// <summary>
	/// Interaktionslogik für HeadView.xaml
	/// </summary>
    public partial class HeadView : UserControl {

        /// <summary>
        /// Ctor initializing
        /// </summary>
		public HeadView() {
			// Controls declared in the XAML exist only after this call.
			this.InitializeComponent();
    }
}
}
