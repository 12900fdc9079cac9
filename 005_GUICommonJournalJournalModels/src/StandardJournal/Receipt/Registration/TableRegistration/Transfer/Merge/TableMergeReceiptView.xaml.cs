/*
 * Code-behind for the table merge receipt's XAML view; its constructor only loads the markup
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Merge
{
    /// <summary>
    /// Interaction logic for TableMergeReceiptView.xaml
    /// </summary>
    public partial class TableMergeReceiptView : UserControl
    {
        public TableMergeReceiptView()
        {
            InitializeComponent();
        }
    }
}
