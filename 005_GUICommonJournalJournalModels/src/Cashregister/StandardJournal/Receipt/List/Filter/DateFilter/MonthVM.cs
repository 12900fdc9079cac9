using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.DateFilter;
using GUI_Common_Journal.Common;
using System.Globalization;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.DateFilter
{
   /// <summary>
   /// Viewmodel for the view class MonthView
   /// </summary>
   public class MonthVM : ABaseVM, IConvertableViewModel<MonthDTO>
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="pMonthDTO"></param>
      public MonthVM(MonthDTO pMonthDTO)
      {
         SetValues(pMonthDTO);
      }

      /// <summary>
      /// Display text of the month
      /// </summary>
      public string AsString { get; set; }

      /// <summary>
      /// Getter and setter for the property Model
      /// </summary>
      public MonthDTO Model { get; set; }

      #region conversion

      public void SetValues(MonthDTO pModel)
      {
         Model = pModel;
         if (Model == null)
         {
            return;
         }
         // A zero year or month leaves AsString unset, because month 0 has no month name.
         if (Model.Year == 0 || Model.Month == 0)
         {
            return;
         }
         string monthName = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Model.Month);
         // Example: year 2020, month 3 on an English culture gives "2020 - March".
         AsString = Model.Year + " - " + monthName;
      }


      public MonthDTO ToDataTransferObject()
      {
         return Model;
      }

      #endregion

      
   }
}
