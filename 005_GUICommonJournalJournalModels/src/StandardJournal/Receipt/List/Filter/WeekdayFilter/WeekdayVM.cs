/*
 * Holds one day of the week and whether it is selected, raising PropertyChanged on every set. It
 * starts unselected, and WeekdayFilterVM listens for its IsSelected changes.
 */
using System;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.WeekdayFilter
{
  public class WeekdayVM : ABaseVM
  {
    public WeekdayVM(DayOfWeek pWeekday)
    {
      DayOfWeek = pWeekday;
      IsSelected = false;
    }
    private DayOfWeek
      mDayOfWeek;
    public DayOfWeek DayOfWeek
    {
      get
      {
        return mDayOfWeek;
      }
      set
      {
        mDayOfWeek = value;
        ThrowPropertyChangedEvent("DayOfWeek");
      }
    }
    private bool
      mIsSelected;
    public bool IsSelected
    {
      get
      {
        return mIsSelected;
      }
      set
      {
        mIsSelected = value;
        ThrowPropertyChangedEvent("IsSelected");
      }
    }
  }
}
