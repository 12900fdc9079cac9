/*
 * Filters the receipt list by an inclusive range of receipt numbers. When built through its owner,
 * it takes the smallest and largest receipt number in the list as Min and Max and opens the range
 * to cover them all. From is clamped to Min..Max, while Until is clamped only from above.
 * ToDataTransferObject writes the range and active flag into Model, and ApplyFilter collapses
 * visible receipts outside From..Until.
 */
using System.Linq;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.Abstract;
using System.Windows;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.List.Filter.ReceiptNumber
{
  public class ReceiptNumberFilterVM : AFilterVM<ReceiptNumberFilterDTO>
  {
    private long
      mFrom;

    private long
      mUntil;
    private ReceiptListFilterVM Owner { get; set; }
    public ReceiptNumberFilterVM() : base(new ReceiptNumberFilterDTO())
    {
    }

    public ReceiptNumberFilterVM(ReceiptListFilterVM pOwner)
      : this()
    {
      Owner = pOwner;
      // Min and Max must be set before From and Until, since both setters clamp against them. With
      // an empty list both are 0 and the range becomes 0..0.
      Min = GetMinReceiptNumber(pOwner.Owner);
      Max = GetMaxReceiptNumber(pOwner.Owner);
      
      From = Min;
      Until = Max;
    }
    
    /// <summary>
    /// Sorts the whole list by receipt number and takes the first item; an empty list gives 0.
    /// </summary>
    private static long GetMinReceiptNumber(ReceiptListVM pModel)
    {
      AReceiptVM min = pModel.Items.OrderBy(pX => pX.Model.Header.ReceiptNumber).FirstOrDefault();
      if (min == null)
      {
        return 0;
      }
      return min.Model.Header.ReceiptNumber;
    }
    private static long GetMaxReceiptNumber(ReceiptListVM pModel)
    {
      AReceiptVM max = pModel.Items.OrderByDescending(pX => pX.Model.Header.ReceiptNumber).FirstOrDefault();
      if (max == null)
      {
        return 0;
      }
      return max.Model.Header.ReceiptNumber;
    }
    public long Min { get; set; }

    public long Max { get; set; }

    public long From
    {
      get
      {
        return mFrom;
      }
      set
      {
        // An out-of-range From is set to the nearer bound. For example, with Min 10
        // and Max 50, From = 5 becomes 10.
        if(value < Min)
        {
          value = Min;
        }
        else if(value > Max)
        {
          value = Max;
        }
        mFrom = value;
        ThrowPropertyChangedEvent("From");
      }
    }

    public long Until
    {
      get
      {
        return mUntil;
      }
      set
      {
        // Only the upper bound is enforced, so Until can fall below Min or From. With From 20 and
        // Until 10, every receipt fails the test in ApplyFilter and is collapsed.
        if(value > Max)
        {
          value = Max;
        }
        mUntil = value;
        ThrowPropertyChangedEvent("Until");
      }
    }

    public override ReceiptNumberFilterDTO ToDataTransferObject()
    {
      Model.IsActive = FilterActive;
      Model.ReceiptNumberFrom = From;
      Model.ReceiptNumberTo = Until;
      return Model;
    }

    public override void SetValues(ReceiptNumberFilterDTO pModel)
    {
    }
    /// <summary>
    /// Bounds are inclusive: with From 10 and Until 50, receipt 50 stays visible and receipt 51 is
    /// collapsed. No item is made visible here.
    /// </summary>
    public void ApplyFilter()
    {
      if (FilterActive)
      {
        var itemsListVm = Owner.Owner.GetVisibleItems();
        foreach (var item in itemsListVm)
        {
          long from = From;
          long until = Until;
          long pReceiptNumber = item.Model.Header.ReceiptNumber;
          if (pReceiptNumber > until || pReceiptNumber < from)
          {
            item.VMVisibility = Visibility.Collapsed;
          }
        }
      }
    }
  }
}
