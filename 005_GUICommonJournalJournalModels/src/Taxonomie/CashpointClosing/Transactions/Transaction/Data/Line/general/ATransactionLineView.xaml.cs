using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line.general {
	/// <summary>
	/// Interaktionslogik für ATransactionLineView.xaml
	/// </summary>
    public partial class ATransactionLineView : UserControl {

        /// <summary>
        /// Ctor Initializing
        /// </summary>
		public ATransactionLineView() {
			// Controls declared in the XAML exist only after this call.
			this.InitializeComponent();
        }
        
    }
}
