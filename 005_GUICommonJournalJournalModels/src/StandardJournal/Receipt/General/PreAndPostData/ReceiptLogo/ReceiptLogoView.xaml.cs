/*
 * Code-behind for the receipt logo control. Its only work is loading the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.PreAndPostData.ReceiptLogo
{
    /// <summary>
    /// Interaction logic for ReceiptLogoView.xaml
    /// </summary>
    public partial class ReceiptLogoView : UserControl
    {
        public ReceiptLogoView()
        {
            InitializeComponent();
        }
    }
}
