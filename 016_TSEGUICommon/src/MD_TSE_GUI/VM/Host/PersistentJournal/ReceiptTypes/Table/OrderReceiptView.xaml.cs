/*
 * WPF user control code-behind whose constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Table
{
    public partial class OrderReceiptView : UserControl
    {
        public OrderReceiptView()
        {
            InitializeComponent();
        }
    }
}
