/*
 * Code-behind for a WPF user control whose whole visual tree is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.NoSale
{
    /// <summary>
    /// Interaction logic for NoSaleReceiptView.xaml
    /// </summary>
    public partial class NoSaleReceiptView : UserControl
    {
        public NoSaleReceiptView()
        {
            // Builds the elements declared in the XAML; it must run before those elements are
            // used.
            InitializeComponent();
        }
    }
}
