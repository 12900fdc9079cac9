/*
 * Filters the receipt list by the weekday of each receipt's end date and time. Construction builds
 * seven WeekdayVM entries from Monday to Sunday, all unselected, and relays any IsSelected change
 * as a PropertyChanged for Weekdays. Two commands, enabled only while FilterActive is true, select
 * preset groups of days by their position in that list. ToDataTransferObject rebuilds the DTO's
 * day list from the selected entries, and ApplyFilter collapses visible receipts whose day is not
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Abstract;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.WeekdayFilter
{
  public class WeekdayFilterVM : AFilterVM<WeekdayFilterDTO>
  {
    public ReceiptListFilterVM Owner { get; set; }
    public WeekdayFilterVM(WeekdayFilterDTO pDto) : this()
    {
      if (pDto != null)
      {
        Model = pDto;
      }
      SetValues(pDto);
    }
    
    /// <summary>
    /// The order of the AddWeekDay calls matters: the select commands pick days by index, with
    /// Monday at 0 and Sunday at 6.
    /// </summary>
    private WeekdayFilterVM()
      : base(new WeekdayFilterDTO())
    {
      Model = new WeekdayFilterDTO();
      AddWeekDay(DayOfWeek.Monday);
      AddWeekDay(DayOfWeek.Tuesday);
      AddWeekDay(DayOfWeek.Wednesday);
      AddWeekDay(DayOfWeek.Thursday);
      AddWeekDay(DayOfWeek.Friday);
      AddWeekDay(DayOfWeek.Saturday);
      AddWeekDay(DayOfWeek.Sunday);
    }
    public WeekdayFilterVM(ReceiptListFilterVM pOwner) : this()
    {
      Owner = pOwner;
    }
    private void AddWeekDay(DayOfWeek pWeekday)
    {
      if(Weekdays == null)
      {
        Weekdays = new ObservableCollection<WeekdayVM>();
      }
      WeekdayVM wd = new WeekdayVM(pWeekday);
      wd.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(WeekdayChangdHandler);
      Weekdays.Add(wd);
    }
    private void WeekdayChangdHandler(object pSender, System.ComponentModel.PropertyChangedEventArgs pE)
    {
      if(pE.PropertyName == "IsSelected")
      {
        ThrowPropertyChangedEvent("Weekdays");
      }
    }

    private RelayCommand
      mSelectWeekendCommand;
    public RelayCommand SelectWeekendCommand
    {
      get
      {
        if(mSelectWeekendCommand == null)
        {
          mSelectWeekendCommand = new RelayCommand(SelectWeekendCommandExecute, SelectWeekendCommandCanExecute);
        }
        
        return mSelectWeekendCommand;
      }
      set
      {
        mSelectWeekendCommand = value;
        ThrowPropertyChangedEvent("SelectWeekendCommand");
      }
    }
    /// <summary>
    /// Selects indexes 3 to 6, which are Thursday, Friday, Saturday and Sunday, and clears Monday
    /// to Wednesday.
    /// </summary>
    private void SelectWeekendCommandExecute(object pObj)
    {
      int i = 0;
      foreach(var item in Weekdays)
      {
        item.IsSelected = i >= 3;
        i++;
      }
    }
    private bool SelectWeekendCommandCanExecute(object pObj)
    {
      return FilterActive;
    }
    private RelayCommand
      mSelectWeekbeginCommand;
    public RelayCommand SelectWeekbeginCommand
    {
      get
      {
        if(mSelectWeekbeginCommand == null)
        {
          mSelectWeekbeginCommand = new RelayCommand(SelectWeekbeginCommandExecute, SelectWeekbeginCommandCanExecute);
        }
        return mSelectWeekbeginCommand;
      }
      set
      {
        mSelectWeekbeginCommand = value;
        ThrowPropertyChangedEvent("SelectWeekbeginCommand");
      }
    }
    /// <summary>
    /// Selects indexes 0 to 2, which are Monday to Wednesday, and clears the other four days.
    /// </summary>
    private void SelectWeekbeginCommandExecute(object pObj)
    {
      int i = 0;
      foreach(var item in Weekdays)
      {
        item.IsSelected = i < 3;
        i++;
      }
    }
    private bool SelectWeekbeginCommandCanExecute(object pObj)
    {
      return FilterActive;
    }
    private ObservableCollection<WeekdayVM>
      mWeekdays;
    public ObservableCollection<WeekdayVM> Weekdays
    {
      get
      {
        return mWeekdays;
      }
      set
      {
        mWeekdays = value;
        ThrowPropertyChangedEvent("Weekdays");
      }
    }

    /// <summary>
    /// The existing list is cleared rather than appended to, so repeated calls do not accumulate
    /// duplicate days.
    /// </summary>
    public override WeekdayFilterDTO ToDataTransferObject()
    {
      if(Model.Weekdays == null)
      {
        Model.Weekdays = new List<DayOfWeek>();
      }
      else
      {
        Model.Weekdays.Clear();
      }
      foreach(var item in Weekdays)
      {
        if(item.IsSelected)
        {
          Model.Weekdays.Add(item.DayOfWeek);
        }
      }

      Model.IsActive = FilterActive;
      
      return Model;
    }
    public sealed override void SetValues(WeekdayFilterDTO pModel)
    {
    }

    /// <summary>
    /// After construction Weekdays holds seven entries, so the count check passes. Since all days
    /// start unselected, activating the filter without selecting a day collapses every visible
    /// receipt. A receipt ending on a Saturday stays visible only if the Saturday entry is
    /// selected.
    /// </summary>
    public void ApplyFilter()
    {
      if (FilterActive && Weekdays.Count > 0)
      {
        var items = Owner.Owner.GetVisibleItems();
        foreach (var item in items)
        {
          bool daySelected = false;
          foreach (var weekday in Weekdays)
          {
            if (weekday.IsSelected && item.Model.Header.EndDateTime.DayOfWeek == weekday.DayOfWeek)
            {
              daySelected = true;
            }
          }
          if (!daySelected)
          {
            item.VMVisibility = Visibility.Collapsed;
          }
        }
      }
    }
  }
}
