using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data {
	/// <summary>
	/// Interaktionslogik für TransactionDataView.xaml
	/// </summary>
    public partial class TransactionDataView : UserControl {
		
        /// <summary>
        /// Ctor initializing
        /// </summary>
		public TransactionDataView() {
			// Controls declared in the XAML exist only after this call.
			this.InitializeComponent();
        }
    }
}
