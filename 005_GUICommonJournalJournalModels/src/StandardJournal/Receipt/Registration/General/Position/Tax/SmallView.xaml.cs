/*
 * Code-behind for a small WPF UserControl declared in XAML; the constructor just runs
 * InitializeComponent to build it.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Tax
{
    /// <summary>
    /// Interaktionslogik für SmallView.xaml
    /// </summary>
    public partial class SmallView : UserControl
    {
        public SmallView()
        {
            InitializeComponent();
        }
    }
}
