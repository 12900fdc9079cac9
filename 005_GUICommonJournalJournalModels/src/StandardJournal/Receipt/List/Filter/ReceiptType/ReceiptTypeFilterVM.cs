/*
 * Filters the receipt list by the runtime type of each receipt. The constructor walks the owner
 * list once and keeps one element per distinct type, each with its count. It listens to every
 * element so that a change of IsSelected raises the filter-changed notification. ApplyFilter
 * collapses every visible receipt whose exact type belongs to an unselected element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Abstract;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ReceiptType
{
  public class ReceiptTypeFilterVM : AFilterVM<ReceiptTypeFilter>
  {
    private ObservableCollection<ReceiptTypeFilterElementVM>
      mFilterElements;

    private ReceiptListFilterVM Owner { get; set; }
    public ReceiptTypeFilterVM(ReceiptListFilterVM pReceiptListFilterVM)
      : base(new ReceiptTypeFilter())
    {
      Owner = pReceiptListFilterVM;
      // The type list and counts are a snapshot of the items present when this filter is built.
      // Receipts of a type that had no item at that point get no element and are never hidden by
      // this filter.
      foreach(var receiptVM in Owner.Owner.Items)
      {
        Type type = receiptVM.GetType();
        AddFilterElement(type);
      }
    }
    /// <summary>
    /// Types are compared with ==, so a subclass gets its own element rather than counting toward
    /// its base type. A new element starts at Count 0, so the increment makes it 1.
    /// </summary>
    private void AddFilterElement(Type pType)
    {
      if(TypeAlreadyExistsInList(pType))
      {
        ReceiptTypeFilterElementVM element = GetElementByType(pType);
        element.Count += 1;
      }
      else
      {
        ReceiptTypeFilterElementVM element = new ReceiptTypeFilterElementVM(pType);
        // The subscription is made after the element's constructor has set IsSelected, so
        // construction raises no filter-changed event. The Count change below also reaches
        // ElementChanged but is ignored there.
        element.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ElementChanged);
        element.Count += 1;
        FilterElements.Add(element);
      }
    }

    private void ElementChanged(object pSender, System.ComponentModel.PropertyChangedEventArgs pE)
    {
      if(pE.PropertyName == "IsSelected")
      {
        ThrowFilterChanged();
      }
    }
    private ReceiptTypeFilterElementVM GetElementByType(Type pType)
    {
      foreach(var filterElement in FilterElements)
      {
        if(filterElement.Type == pType)
        {
          return filterElement;
        }
      }
      return null;
    }

    private bool TypeAlreadyExistsInList(Type pType)
    {
      return GetElementByType(pType) != null;
    }
    public ObservableCollection<ReceiptTypeFilterElementVM>
      FilterElements
    {
      get
      {
        if (mFilterElements == null)
        {
          mFilterElements = new ObservableCollection<ReceiptTypeFilterElementVM>();
        }
        
        return mFilterElements;
      }
      set
      {
        mFilterElements = value;
        ThrowPropertyChangedEvent("FilterElements");
      }
    }

    public override ReceiptTypeFilter ToDataTransferObject()
    {
      return Model;
    }

    public override void SetValues(ReceiptTypeFilter pModel)
    {
      Model = pModel;
    }

    public void ApplyFilter()
    {
      if(FilterActive)
      {
        var items = Owner.Owner.GetVisibleItems();
        foreach (var item in items)
        {
          foreach (var filter in FilterElements)
          {
            if(!filter.IsSelected && filter.Type == item.GetType())
            {
              item.VMVisibility = Visibility.Collapsed;
            }
          }
        }
      }
    }
  }
}
