/*
 * Code-behind for a WPF UserControl whose layout lives in its XAML; the constructor only calls
 * InitializeComponent to load that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Table
{
    /// <summary>
    /// Interaktionslogik für TableChangeView.xaml
    /// </summary>
    public partial class TableChangeView : UserControl
    {
        public TableChangeView()
        {
            InitializeComponent();
        }
    }
}
