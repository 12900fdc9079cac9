using Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter.DateFilter;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List.Filter.DateFilter;

namespace GUI_Common_Journal.JournalModels.General.Export.Parameter
{
    /// <summary>
    /// The months a journal holds, to choose the time range to interpret or export; the month
    /// list of the receipt filter under the name the interpreter uses.
    /// </summary>
    public class DateSelectionByMonthVM : MonthListVM
    {
        public DateSelectionByMonthVM(MonthList pModel) : base(pModel)
        {
        }
    }
}
