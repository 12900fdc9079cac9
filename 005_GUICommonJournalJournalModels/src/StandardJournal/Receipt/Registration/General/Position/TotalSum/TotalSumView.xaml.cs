/*
 * Code-behind for the total-sum UserControl; the constructor only calls InitializeComponent to
 * load its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.TotalSum
{
    /// <summary>
    /// Interaktionslogik für TotalSumView.xaml
    /// </summary>
    public partial class TotalSumView : UserControl
    {
        public TotalSumView()
        {
            InitializeComponent();
        }
    }
}
