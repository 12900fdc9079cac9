/*
 * Code-behind for a WPF UserControl defined in XAML; the constructor does nothing beyond
 * InitializeComponent, which builds the declared layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Table
{
    /// <summary>
    /// Interaktionslogik für TableOldBalanceView.xaml
    /// </summary>
    public partial class TableOldBalanceView : UserControl
    {
        public TableOldBalanceView()
        {
            InitializeComponent();
        }
    }
}
