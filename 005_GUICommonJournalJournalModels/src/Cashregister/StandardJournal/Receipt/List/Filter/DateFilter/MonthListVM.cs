/*
 * Month list view model for the date filter: it wraps a MonthList DTO, adds one MonthVM per stored
 * month and shows the list's overall time range as text. ToDataTransferObject returns the wrapped
 * list unchanged. SelectMonth and Reverse act only on items that have already been built.
 */
using Common_Journal.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.DateFilter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System;
using System.Linq;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.DateFilter
{
   /// <summary>
   /// View Model for the view class MonthListView
   /// </summary>
   public class MonthListVM : ListVM<MonthVM>, IConvertableViewModel<MonthList>
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pModel"></param>
      public MonthListVM(MonthList pModel)
      {
         SetValues(pModel);
      }

      /// <summary>
      /// Only sets an empty model; no items are added and TimeRangeAsString stays unset until
      /// SetValues runs.
      /// </summary>
      public MonthListVM()
      {
         Model = new MonthList();
      }
      public MonthList Model { get; set; }

      #region conversion

      public void SetValues(MonthList pModel)
      {
         // A null argument is replaced by an empty MonthList, so Model is never null after this
         // call.
         if (pModel == null)
         {
            pModel = new MonthList();
         }

         Model = pModel;
         if(Model != null)
         {
            foreach(MonthDTO monthDTO in Model)
            {
               Add(new MonthVM(monthDTO));
            }

            // The text falls back to a fixed placeholder when the list yields no time range.
            var timeRange = Model.GetAsTimeRange();
            if (timeRange != null)
            {
               TimeRangeAsString = timeRange.ToString();
            }
            else
            {
               TimeRangeAsString = "Unbekannt";
            }
         }
      }

      public MonthList ToDataTransferObject()
      {
         return Model;
      }
      #endregion

      #region properties
      /// <summary>
      /// Backingfield for property TimeRangeAsString
      /// </summary>
      private string mTimeRangeAsString;
      /// <summary>
      /// Getter and setter for the property TimeRangeAsString
      /// </summary>
      public string TimeRangeAsString
      {
         get { return mTimeRangeAsString; }
         set
         {
            mTimeRangeAsString = value;
            ThrowPropertyChangedEvent("TimeRangeAsString");
         }
      }
      #endregion

      public void SelectMonth(int pYear, int pMonth)
      {
         if (Items != null)
         {
            foreach (MonthVM monthVM in Items)
            {
               // Every match is assigned in turn, so if two entries share a year and month the
               // last one stays selected; with no match the selection is left as it was.
               if (monthVM != null && monthVM.Model != null && monthVM.Model.Year == pYear && monthVM.Model.Month == pMonth)
               {
                  SelectedItem = monthVM;
               }
            }
         }
      }

      public void Reverse()
      {
         if (Items == null || Items.Count < 1)
         {
            return;
         }
         // The reversed copy must be taken before Items is cleared, because the collection is then
         // emptied and refilled in place, keeping the same instance.
         var reversedItems = Enumerable.Reverse(Items).ToList();
         Items.Clear();
         foreach (var reversedItem in reversedItems)
         {
            Items.Add(reversedItem);
         }
      }

      public TimeRange GetAsTimeRange()
      {
         if (Model != null)
         {
            return Model.GetAsTimeRange();
         }

         return null;
      }
   }
}
