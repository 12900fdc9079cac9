/*
 * Code-behind for the receipt header user control; its constructor only loads the layout defined
 * in XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.HeaderFooter
{
    /// <summary>
    ///     Interaktionslogik für ReceiptHeaderView.xaml
    /// </summary>
    public partial class ReceiptHeaderView : UserControl
    {
        public ReceiptHeaderView()
        {
            InitializeComponent();
        }
    }
}
