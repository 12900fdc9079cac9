/*
 * WPF code-behind that only builds the receipt row list from its XAML.
 */
namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt.Rows
{
    /// <summary>
    /// Interaction logic for ReceiptRowListView.xaml
    /// </summary>
    public partial class ReceiptRowListView
    {
        public ReceiptRowListView()
        {
            // Builds the declared element tree, so named elements can be used once this returns.
            this.InitializeComponent();
        }
    }
}
