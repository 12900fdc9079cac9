/*
 * Base for receipt-list filter view models: it wraps a filter DTO through the convertible view
 * model base, holds an on/off flag that the view binds to, and exposes a FilterChanged event that
 * derived filters raise through ThrowFilterChanged. The flag setter notifies bindings on every
 * assignment, even when the value is unchanged.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Clerk;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.Abstract
{
   public abstract class AFilterVM<T>: AConvertableViewModel<T> where T : new()
   {
      protected AFilterVM(T pModel) : base(pModel)
      {
      }

      private bool mFilterActive;
      public bool FilterActive
      {
         get { return mFilterActive; }
         set
         {
            mFilterActive = value;
            ThrowPropertyChangedEvent("FilterActive");
         }
      }
      #region events
      public delegate void FilterChangedEvent(object pSender, FilterChangedEventArgs pArgs);

      /// <summary>
      /// Event for the filter changed
      /// </summary>
      public event FilterChangedEvent FilterChanged;

      protected virtual void OnFilterChanged(object pPsender, FilterChangedEventArgs pPargs)
      {
         // Copying the delegate to a local means a handler removed after the null check cannot
         // cause a null reference on the call.
         FilterChangedEvent handler = FilterChanged;
         if (handler != null)
         {
            handler(pPsender, pPargs);
         }
      }

      protected void ThrowFilterChanged()
      {
         OnFilterChanged(this,new FilterChangedEventArgs());
      }

      public class FilterChangedEventArgs
      {
      }
   
      #endregion
      
   }

}
