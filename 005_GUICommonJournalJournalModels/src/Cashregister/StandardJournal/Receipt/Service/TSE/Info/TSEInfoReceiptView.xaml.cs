/*
 * WPF user control; the code here only loads its XAML markup during construction.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Service.TSE.Info
{
    /// <summary>
    /// Interaktionslogik für TSEInfoReceiptView.xaml
    /// </summary>
    public partial class TSEInfoReceiptView : UserControl
    {
        public TSEInfoReceiptView()
        {
            // Builds the markup's elements, which exist only after this call.
            InitializeComponent();
        }
    }
}
