/*
 * Code-behind for the journal filter user control, which loads its XAML layout and hides itself
 * whenever its data context is not a receipt list filter view model.
 */
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter
{
    /// <summary>
    ///     Interaktionslogik für JournalFilterView.xaml
    /// </summary>
    public partial class JournalFilterView
    {
        public JournalFilterView()
        {
            InitializeComponent();
        }

        private void UserControlDataContextChanged(object pSender, DependencyPropertyChangedEventArgs pE)
        {
            // A null data context also fails this cast, so the control stays collapsed until a
            // ReceiptListFilterVM is assigned.
            var x = DataContext as ReceiptListFilterVM;
            if (x == null)
            {
                Visibility = Visibility.Collapsed;
                return;
            }
            Visibility = Visibility.Visible;
        }
    }
}
