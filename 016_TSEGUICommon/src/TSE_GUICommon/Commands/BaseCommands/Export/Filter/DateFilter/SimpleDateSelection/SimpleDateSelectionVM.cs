/*
 * Holds a date as separate Day, Month and Year values, each raising a change event, so a view can
 * edit them. SetValues splits a DateTime into them, and ToDataTransferObject rebuilds a date at
 * midnight from the current fields, not from Model.
 */
using System;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter.SimpleDateSelection
{
    public class SimpleDateSelectionVM : ABaseVM, IConvertableViewModel<DateTime>
    {
        //ctor
        public SimpleDateSelectionVM(DateTime pModel)
        {
            SetValues(pModel);
        }
        /// <summary>
        /// Leaves all three fields at 0, which IsValid reports as invalid.
        /// </summary>
        public SimpleDateSelectionVM() { }

        //Properties
        //Day
        private int mDay;
        public int Day
        {
            get { return mDay; }
            set { mDay = value; ThrowPropertyChangedEvent("Day"); }
        }
        //Month
        private int mMonth;
        public int Month
        {
            get { return mMonth; }
            set { mMonth = value; ThrowPropertyChangedEvent("Month"); }
        }
        //Year
        private int mYear;
        public int Year
        {
            get { return mYear; }
            set { mYear = value; ThrowPropertyChangedEvent("Year"); }
        }


        //uses
        public bool IsValid()
        {
            if (Year == 0 || Day == 0 || Month == 0) return false;
            // The text is parsed with the current culture, so the result depends on that culture
            // reading day.month.year; for 31, 2 and 2024, "31.2.2024" fails.
            return DateTime.TryParse(Day.ToString() + "." + Month.ToString() + "." + Year.ToString(), out DateTime _);
        }

        //methods
        private DateTime GetAsDateTime()
        {
            return new DateTime(Year, Month, Day);
        }

        //ConvertableViewModels
        //Model
        public DateTime Model { get; set; }

        public void SetValues(DateTime pModel)
        {
            Model = pModel;
            // Year, Month and Day are set in this order, each raising its own event, so listeners
            // see a mix of old and new values in between.
            Year = Model.Year;
            Month = Model.Month;
            Day = Model.Day;
        }
        public DateTime ToDataTransferObject()
        {
            return GetAsDateTime();
        }
        public override string ToString()
        {
            return Day.ToString() + "." + Month.ToString() + "." + Year.ToString();
        }
    }
}
