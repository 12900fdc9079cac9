using System.Windows;

namespace GUI_Common_Journal.Common.Views
{
    /// <summary>
    /// Window that renders one receipt (ReceiptPrintView) to print it or copy it as an image.
    /// </summary>
    public partial class ReceiptPrintWindow : Window
    {
        public ReceiptPrintWindow()
        {
            InitializeComponent();
        }
    }
}
