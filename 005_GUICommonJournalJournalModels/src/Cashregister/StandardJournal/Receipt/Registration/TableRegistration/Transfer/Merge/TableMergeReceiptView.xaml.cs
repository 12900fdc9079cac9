/*
 * WPF user control whose code-behind loads its XAML and holds no state or logic.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Merge
{
    /// <summary>
    /// Interaction logic for TableMergeReceiptView.xaml
    /// </summary>
    public partial class TableMergeReceiptView : UserControl
    {
        public TableMergeReceiptView()
        {
            // Instantiates the XAML elements; keep it as the first constructor step.
            InitializeComponent();
        }
    }
}
