/*
 * Combines six receipt-list sub-filters (receipt type, receipt number, clerk, date, weekday and
 * by-hour) under one view model tied to the receipt list in Owner. Each sub-filter is built lazily
 * on the first read of its property, with this object as its owner. Because the getters always
 * create an instance, the null checks below never skip a sub-filter, and the first check is what
 * creates it. ToDataTransferObject gathers each sub-filter's DTO into one
 * JournalFilterSettingsDTO. ApplyFilter, called directly or through ApplyCommand, runs every
 * sub-filter in a fixed order, and the sub-filters shown here only collapse items and never make
 * one visible again.
 */
using System.Collections.Generic;
using System.Windows;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Abstract;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ByHourFilter;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Clerk;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.DateFilter;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ReceiptNumber;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ReceiptType;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.WeekdayFilter;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter
{
  public class ReceiptListFilterVM : AConvertableViewModel<JournalFilterSettingsDTO>
  {
    private Visibility
      mApplyCommandVisibility;

    private ByHourFilterVM
      mByHourFilter;

    private WeekdayFilterVM
      mWeekdayFilter;

    private ClerkFilterVM
      mClerkFilter;

    private DateFilterVM
      mDateFilter;

    private ReceiptTypeFilterVM
      mReceiptTypeFilter;

    private ReceiptNumberFilterVM
      mReceiptNumberFilter;

    private Orientation
      mOrientation;

    public ReceiptListVM
      Owner { get; set; }

    /// <summary>
    /// The list must be stored in Owner before any sub-filter property is read. The receipt-number
    /// and receipt-type sub-filters read the list's Items in their constructors to take their range
    /// and type counts.
    /// </summary>
    public ReceiptListFilterVM(ReceiptListVM pList) : base(new JournalFilterSettingsDTO())
    {
      Owner = pList;
    }

    public ByHourFilterVM
      ByHourFilter
    {
      get
      {
        if(mByHourFilter == null)
        {
          mByHourFilter = new ByHourFilterVM(this);
        }
        
        return mByHourFilter;
      }
      set
      {
        mByHourFilter = value;
        ThrowPropertyChangedEvent("ByHourFilter");
      }
    }

    public WeekdayFilterVM
      WeekdayFilter
    {
      get
      {
        if(mWeekdayFilter == null)
        {
          mWeekdayFilter = new WeekdayFilterVM(this);
        }
        
        return mWeekdayFilter;
      }
      set
      {
        mWeekdayFilter = value;
        ThrowPropertyChangedEvent("WeekdayFilter");
      }
    }

    public ClerkFilterVM ClerkFilter
    {
      get
      {
        if(mClerkFilter == null)
        {
          mClerkFilter = new ClerkFilterVM(this);
        }
        
        return mClerkFilter;
      }
      set
      {
        mClerkFilter = value;
        ThrowPropertyChangedEvent("ClerkFilter");
      }
    }

    public DateFilterVM DateFilter
    {
      get
      {
        if(mDateFilter == null)
        {
          mDateFilter = new DateFilterVM(this);
        }
        
        return mDateFilter;
      }
      set
      {
        mDateFilter = value;
        ThrowPropertyChangedEvent("DateFilter");
      }
    }

    public ReceiptTypeFilterVM ReceiptTypeFilter
    {
      get
      {
        if(mReceiptTypeFilter == null)
        {
          mReceiptTypeFilter = new ReceiptTypeFilterVM(this);
        }
        
        return mReceiptTypeFilter;
      }
      set
      {
        mReceiptTypeFilter = value;
        ThrowPropertyChangedEvent("ReceiptTypeFilter");
      }
    }

    public ReceiptNumberFilterVM ReceiptNumberFilter
    {
      get
      {
        if (mReceiptNumberFilter == null)
        {
          // Unlike the other lazy getters, this one assigns through the property setter, so the
          // first read also raises PropertyChanged for ReceiptNumberFilter.
          ReceiptNumberFilter = new ReceiptNumberFilterVM(this);
        }
        return mReceiptNumberFilter;
      }
      set
      {
        mReceiptNumberFilter = value;
        ThrowPropertyChangedEvent("ReceiptNumberFilter");
      }
    }

    /// <summary>
    /// Model is reused across calls and only replaced when null, so each call overwrites the six
    /// sub-filter slots of the same DTO object and returns it.
    /// </summary>
    public override JournalFilterSettingsDTO ToDataTransferObject()
    {
      if(Model == null)
      {
        Model = new JournalFilterSettingsDTO();
      }
      
      if(ReceiptTypeFilter != null)
        Model.ReceiptTypeFilter = ReceiptTypeFilter.ToDataTransferObject();

      if(ClerkFilter != null)
        Model.ClerkFilter = ClerkFilter.ToDataTransferObject();

      if(DateFilter != null)
        Model.DateFilter = DateFilter.ToDataTransferObject();

      if (ReceiptNumberFilter != null)
        Model.ReceiptNumberFilter = ReceiptNumberFilter.ToDataTransferObject();

      if(WeekdayFilter != null)
        Model.WeekdayFilter = WeekdayFilter.ToDataTransferObject();

      if(ByHourFilter != null)
      {
        Model.ByHourFilter = ByHourFilter.ToDataTransferObject();
      }
      return Model;
    }

    public sealed override void SetValues(JournalFilterSettingsDTO pModel)
    {
      
    }
    private RelayCommand
      mApplyCommand;
    public RelayCommand ApplyCommand
    {
      get
      {
        if(mApplyCommand == null)
        {
          mApplyCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute);
        }
        
        return mApplyCommand;
      }
      set
      {
        mApplyCommand = value;
        ThrowPropertyChangedEvent("ApplyCommand");
      }
    }
    private void ApplyCommandExecute(object pObj)
    {
      ApplyFilter();
    }
    /// <summary>
    /// Static and always true, so ApplyCommand is never disabled.
    /// </summary>
    private static bool ApplyCommandCanExecute(object pObj)
    {
      return true;
    }

    /// <summary>
    /// Reading each property creates any sub-filter not yet built, so this also forces all six into
    /// existence before setting their VMVisibility.
    /// </summary>
    public void SetAllFilterVisibility(Visibility pVisibility)
    {
      if(ReceiptTypeFilter != null)
        ReceiptTypeFilter.VMVisibility = pVisibility;

      if (ReceiptNumberFilter != null)
        ReceiptNumberFilter.VMVisibility = pVisibility;

      if(ClerkFilter != null)
        ClerkFilter.VMVisibility = pVisibility;

      if(WeekdayFilter != null)
        WeekdayFilter.VMVisibility = pVisibility;

      if(DateFilter != null)
        DateFilter.VMVisibility = pVisibility;

      if(ByHourFilter != null)
        ByHourFilter.VMVisibility = pVisibility;
    }
    /// <summary>
    /// The shown sub-filters each collapse the items that fail them and leave the rest untouched.
    /// After this call, an item they inspect stays visible only if none of the active ones rejected
    /// it. A sub-filter whose FilterActive is false changes nothing.
    /// </summary>
    public void ApplyFilter()
    {
      ReceiptTypeFilter.ApplyFilter();
      ReceiptNumberFilter.ApplyFilter();
      ByHourFilter.ApplyFilter();
      WeekdayFilter.ApplyFilter();
      ClerkFilter.ApplyFilter();
      DateFilter.ApplyFilter();
    }
  }
}
