/*
 * Code-behind for the receipt number filter view; its constructor only loads the layout defined in
 * XAML through InitializeComponent.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ReceiptNumber
{
  /// <summary>
  /// Interaktionslogik für ReceiptNumberFilter.xaml
  /// </summary>
  public partial class ReceiptNumberFilter : UserControl
  {
    public ReceiptNumberFilter()
    {
      InitializeComponent();
    }
  }
}
