/*
 * Code-behind for the take-out position UserControl; its only logic is the InitializeComponent
 * call that loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.TakeOut
{
    /// <summary>
    /// Interaktionslogik für TakeoutPositionView.xaml
    /// </summary>
    public partial class TakeoutPositionView : UserControl
    {
        public TakeoutPositionView()
        {
            InitializeComponent();
        }
    }
}
