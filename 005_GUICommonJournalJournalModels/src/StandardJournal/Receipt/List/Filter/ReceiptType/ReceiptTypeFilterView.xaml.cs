/*
 * Code-behind for the receipt type filter view; its constructor only loads the layout defined in
 * XAML through InitializeComponent.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ReceiptType
{
  /// <summary>
  /// Interaktionslogik für ReceiptTypeFilterView.xaml
  /// </summary>
  public partial class ReceiptTypeFilterView : UserControl
  {
    public ReceiptTypeFilterView()
    {
      InitializeComponent();
    }
    
  }
}
