using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.ItemLine.Item {
	/// <summary>
	/// Interaktionslogik für ItemView.xaml
	/// </summary>
    public partial class ItemView : UserControl {

        /// <summary>
        /// Ctor Initializing
        /// </summary>
		public ItemView() {
			// Controls declared in the XAML exist only after this call.
			this.InitializeComponent();
        }
        
    }
}
