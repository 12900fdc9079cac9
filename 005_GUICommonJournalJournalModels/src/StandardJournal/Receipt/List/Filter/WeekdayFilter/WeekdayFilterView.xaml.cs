/*
 * Code-behind for the weekday filter view; its constructor only loads the layout defined in XAML
 * through InitializeComponent.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.WeekdayFilter
{
  /// <summary>
  /// Interaktionslogik für WeekdayFilterView.xaml
  /// </summary>
  public partial class WeekdayFilterView : UserControl
  {
    public WeekdayFilterView()
    {
      InitializeComponent();
    }
  }
}
