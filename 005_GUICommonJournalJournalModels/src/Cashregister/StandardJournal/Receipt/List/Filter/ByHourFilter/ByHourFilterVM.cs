/*
 * Hour-of-day filter for the receipt list: it keeps one selectable HourSpanVM per hour, converts
 * the selected spans to and from an HourFilterDTO, and hides receipts outside them. Construction
 * builds the 24 default spans. SetValues rebuilds them, marks the stored spans selected and
 * appends any span that matches no default hour. ToDataTransferObject writes the selection back.
 * ApplyFilter reads Owner.Owner, so Owner and its own owner must be set before it runs.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.ByHourFilter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ByHourFilter.Elements;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ByHourFilter
{
   public class ByHourFilterVM : AFilterVM<HourFilterDTO>
   {
      public ReceiptListFilterVM Owner { get; set; }

      /// <summary>
      /// The private constructor always builds the 24 default spans, so every public instance
      /// starts with hours 0 to 23, none of them selected.
      /// </summary>
      private ByHourFilterVM() : base(new HourFilterDTO())
      {
         InitSpans();
      }

      /// <summary>
      /// Chains to the private constructor first, so Owner is set only after the spans exist.
      /// </summary>
      public ByHourFilterVM(ReceiptListFilterVM pOwner)
         : this()
      {
         Owner = pOwner;
      }

      #region properties
      private ObservableCollection<HourSpanVM> mSpans;
      public ObservableCollection<HourSpanVM> Spans
      {
         get { return mSpans; }
         set
         {
            mSpans = value;
            ThrowPropertyChangedEvent("Spans");
         }
      }

      private RelayCommand mSelectAfternoonCommand;
      /// <summary>
      /// Created lazily on first read; its can-execute check always returns true, so the command is
      /// never disabled.
      /// </summary>
      public RelayCommand SelectAfternoonCommand
      {
         get
         {
            if (mSelectAfternoonCommand == null)
            {
               mSelectAfternoonCommand = new RelayCommand(SelectAfternoonCommandExecute, SelectAfternoonCommandCanExecute);
            }

            return mSelectAfternoonCommand;
         }
         set
         {
            mSelectAfternoonCommand = value;
            ThrowPropertyChangedEvent("SelectAfternoonCommand");
         }
      }

      private RelayCommand mSelectedMorningCommand;
      /// <summary>
      /// Created lazily on first read like the afternoon command, with a can-execute check that
      /// always returns true.
      /// </summary>
      public RelayCommand SelectedMorningCommand
      {
         get
         {
            if (mSelectedMorningCommand == null)
            {
               mSelectedMorningCommand = new RelayCommand(SelectedMorningCommandExecute, SelectedMorningCommandCanExecute);
            }

            return mSelectedMorningCommand;
         }
         set { mSelectedMorningCommand = value; }
      }
      #endregion

      #region commands
      /// <summary>
      /// Selection goes by position, not by time: in the default list, indexes 12 to 23 are the
      /// spans 12:00 to 23:59, and any span appended by SetValues sits at index 24 or later, so it
      /// is selected too; every span before index 12 is deselected.
      /// </summary>
      private void SelectAfternoonCommandExecute(object pObj)
      {
         int i = 0;
         foreach (HourSpanVM hourSpanVM in Spans)
         {
            hourSpanVM.IsSelected = i >= 12;
            ++i;
         }
      }

      private static bool SelectAfternoonCommandCanExecute(object pObj)
      {
         return true;
      }

      /// <summary>
      /// Mirror of the afternoon command: indexes 0 to 11 (0:00 to 11:59) become selected and every
      /// later span, appended ones included, is deselected.
      /// </summary>
      private void SelectedMorningCommandExecute(object pObj)
      {
         int i = 0; 
         foreach (HourSpanVM hourSpanVM in Spans)
         {
            hourSpanVM.IsSelected = i < 12;
            ++i;
         }
      }

      private static bool SelectedMorningCommandCanExecute(object pObj)
      {
         return true;
      }
      #endregion

      #region conversion

      /// <summary>
      /// Reuses the existing Model instance, creating one only if it is null, and replaces its span
      /// list on each call, so unselected spans never reach the DTO; with no span selected the list
      /// is empty rather than null.
      /// </summary>
      public override HourFilterDTO ToDataTransferObject()
      {
         if (Model == null)
         {
            Model = new HourFilterDTO();
         }

         Model.IsActive = FilterActive;
         Model.Spans = new List<DayTimeSpan>();
         if (Spans != null)
         {
            foreach (HourSpanVM hourSpanVM in Spans)
            {
               if (hourSpanVM.IsSelected)
               {
                  Model.Spans.Add(hourSpanVM.ToDataTransferObject());
               }
            }
         }

         return Model;
      }

      /// <summary>
      /// A null span list leaves the default 24 hours in place; otherwise the default 24 hours are
      /// rebuilt and the stored spans are marked selected.
      /// </summary>
      public sealed override void SetValues(HourFilterDTO pModel)
      {
         if (pModel.Spans == null)
         {
            return;
         }
         // Rebuilding clears every earlier selection, so only spans listed in pModel end up
         // selected.
         InitSpans();

         foreach (DayTimeSpan timeSpan in pModel.Spans)
         {
            // Matching needs an exact From and Until: a stored 09:00 to 09:59 span selects the
            // default span for hour 9, while 09:30 to 10:15 matches none and is appended.
            HourSpanVM existing = timeSpan == null ? null : Spans.FirstOrDefault(s => s != null && s.Model != null && s.Model.From == timeSpan.From && s.Model.Until == timeSpan.Until);
            if (existing != null)
            {
               existing.IsSelected = true;
            }
            else
            {
               AddSpan(new HourSpanVM(timeSpan));
            }
         }
      }

      private void InitSpans()
      {
         List<DayTimeSpan> spanDtos = new List<DayTimeSpan>();

         for (int i = 0; i < 24; i++)
         {

            spanDtos.Add(new DayTimeSpan()
            {
               From = new TimeSpan(i, 0, 0),
               Until = new TimeSpan(i, 59, 0)
            });
         }
         Spans = new ObservableCollection<HourSpanVM>();
         foreach (DayTimeSpan dayTimeSpan in spanDtos)
         {
            Spans.Add(new HourSpanVM(dayTimeSpan));
         }
      }

      /// <summary>
      /// Adding a specific span
      /// </summary>
      /// <param name="pSpan"></param>
      private void AddSpan(HourSpanVM pSpan)
      {
         // The span is marked selected before the duplicate check, and it is added only when no
         // span with the same From and Until is already in the list.
         pSpan.IsSelected = true; 
         if (!SpanAlreadyExist(pSpan))
         {
            Spans.Add(pSpan);
         }
      }

      /// <summary>
      /// Checking if a specific span already exist
      /// </summary>
      /// <param name="pSpan"></param>
      /// <returns></returns>
      private bool SpanAlreadyExist(HourSpanVM pSpan)
      {
         // A null span, or one without a model, is never treated as a duplicate.
         if (pSpan == null || pSpan.Model == null)
         {
            return false;
         }

         if (Spans != null)
         {
            foreach (HourSpanVM hourSpanVM in Spans)
            {
               if (hourSpanVM != null && hourSpanVM.Model != null && hourSpanVM.Model.From == pSpan.Model.From &&
                   hourSpanVM.Model.Until == pSpan.Model.Until)
               {
                  return true;
               }
            }
         }

         return false;
      }

      #endregion

      #region filter functions

      public void ApplyFilter()
      {
         // Nothing happens when the filter is off or the list is empty; with spans present but
         // none selected, every visible receipt is hidden.
         if (FilterActive && Spans != null && Spans.Count >= 1)
         {
            var receiptListVM = Owner.Owner;
            // Only receipts that are still visible are checked, and a receipt is only ever
            // collapsed, never shown again, so this filter narrows whatever earlier steps left
            // visible.
            var visibleReceipts = receiptListVM.GetVisibleItems();
            foreach (AReceiptVM abstractReceiptVM in visibleReceipts)
            {
               bool inSelectedSpan = false;
               // A receipt counts as matched if any selected span covers its hour; for an appended
               // 09:30 to 11:15 span, receipts from 09:00 through 11:59 match, because minutes are
               // ignored at both ends.
               foreach (HourSpanVM span in Spans)
               {
                  // Compares whole hours only, so a receipt at 14:37 falls within the 14:00 to
                  // 14:59 span; only selected spans are tested.
                  if (span.IsSelected && abstractReceiptVM.Model.Header.DateTime.Hour <= span.Model.Until.Hours && abstractReceiptVM.Model.Header.DateTime.Hour >= span.Model.From.Hours)
                  {
                     inSelectedSpan = true;
                  }
               }
               if (!inSelectedSpan)
               {
                  abstractReceiptVM.VMVisibility = System.Windows.Visibility.Collapsed;
               }
            }
         }
      }

      #endregion
   }
}
