/*
 * Code-behind that keeps the receipt list box and its ReceiptListVM in step. When the data context
 * becomes a ReceiptListVM, it subscribes to the view model's SelectedItemChanged so that the newly
 * selected receipt is scrolled into view. When the list box selection changes, it copies the whole
 * selection into the view model's SelectedItems.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.JournalElements;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List
{
  /// <summary>
  /// Interaktionslogik für ReceiptListView.xaml
  /// </summary>
  public partial class ReceiptListView : UserControl
  {
    public ReceiptListView()
    {
      InitializeComponent();
    }

    void FrameworkElement_OnDataContextChanged(object pSender, DependencyPropertyChangedEventArgs pE)
    {
      ReceiptListVM vm = DataContext as ReceiptListVM;
      if (vm == null)
      {
        return;
      }
      vm.SelectedItemChanged += new ListVM<AReceiptVM>.SelectedItemChangedEvent(SelectedItemChangedHandler);
    }

    void SelectedItemChangedHandler(object pPsender, ListVM<AReceiptVM>.SelectedItemChangedEventArgs pPargs)
    {
      ShowSelectedItem();
    }

    private void ShowSelectedItem()
    {
      ReceiptListVM vm = DataContext as ReceiptListVM;
      if(vm == null || vm.Items == null || vm.SelectedItem == null || ListBox == null)
      {
        return;
      }
      ListBox.ScrollIntoView(vm.SelectedItem);
    }

    private void ListBox_OnSelectionChanged(object pSender, SelectionChangedEventArgs pE)
    {
      ReceiptListVM vm = DataContext as ReceiptListVM;
      if(vm == null || vm.Items == null || ListBox == null)
      {
        return;
      }
      if(vm.SelectedItems == null)
      {
        vm.SelectedItems = new ObservableCollection<AReceiptVM>();
      }
      // The collection is cleared and refilled from ListBox.SelectedItems, so it mirrors the full
      // current selection rather than only the items added or removed in this event.
      vm.SelectedItems.Clear();
      
      foreach(var selectedItem in ListBox.SelectedItems)
      {
        // An entry that is not an AReceiptVM becomes null through the as cast and is still added.
        AReceiptVM item = selectedItem as AReceiptVM;
        vm.SelectedItems.Add(item);
      }
    }
  }
}
