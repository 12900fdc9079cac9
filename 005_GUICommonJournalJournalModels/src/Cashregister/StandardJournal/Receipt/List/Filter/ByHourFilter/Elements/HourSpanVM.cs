/*
 * Wraps one DayTimeSpan with a selection flag that the hour filter view binds to; the flag is not
 * stored in the DTO.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.ByHourFilter.Elements
{
   public class HourSpanVM: AConvertableViewModel<DayTimeSpan>
   {
      public HourSpanVM(DayTimeSpan pDto) : base(pDto)
      {
      }

      private bool mIsSelected;
      public bool IsSelected
      {
         get { return mIsSelected; }
         set
         {
            mIsSelected = value;
            ThrowPropertyChangedEvent("IsSelected");
         }
      }

      #region conversion

      /// <summary>
      /// Returns the wrapped span itself, creating an empty one only when none was given.
      /// </summary>
      public override DayTimeSpan ToDataTransferObject()
      { 
         if (Model == null)
         {
            Model = new DayTimeSpan();
         }
         
         return Model;
      }

      public sealed override void SetValues(DayTimeSpan pModel)
      {
      }
      #endregion
   }
}
