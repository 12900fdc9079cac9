/*
 * Code-behind for the no-sale receipt UserControl; the constructor only calls InitializeComponent
 * to load the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.NoSale
{
    /// <summary>
    /// Interaktionslogik für NoSaleReceiptView.xaml
    /// </summary>
    public partial class NoSaleReceiptView : UserControl
    {
        public NoSaleReceiptView()
        {
            InitializeComponent();
        }
    }
}
