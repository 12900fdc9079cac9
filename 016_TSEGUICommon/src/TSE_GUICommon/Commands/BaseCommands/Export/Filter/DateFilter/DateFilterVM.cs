/*
 * Edits an export date range as two day/month/year selections and converts it to a DateFilter
 * spanning From's day at 00:00:00 to To's day at 23:59:59. Both selections are created lazily with
 * fixed defaults and report their changes to TimeRangeChangedHandler, which keeps Message set to
 * the first problem found. SetTimeRangeCommand fills both selections with preset ranges.
 */
using CytaNex.Commands.BaseCommands.Export.Filter.Date;
using System;
using System.Linq;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter.SimpleDateSelection;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter
{
    /// <summary>
    /// Full type name: inside this namespace, the short name DateFilter resolves to the namespace
    /// itself.
    /// </summary>
    public class DateFilterVM : AExportFilterVM, IConvertableViewModel<CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter>
    {
        private SimpleDateSelectionVM mFrom;
        private SimpleDateSelectionVM mTo;

        // ctor
        public DateFilterVM(CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter pModel) :base(pModel)
        {
            Caption = "DateFilter";
            SetValues(pModel);
        }

        //Properties
        // VM für DateSelection
        public SimpleDateSelectionVM From
        {
            get
            {
                if (mFrom == null)
                {
                    // This is the default start when no model date has been loaded. The handler is
                    // attached only to this getter-created instance, so a selection assigned
                    // through the setter does not update Message.
                    mFrom = new SimpleDateSelectionVM() { Day = 1, Year = 1970, Month = 1 };
                    mFrom.PropertyChanged += TimeRangeChangedHandler;
                }
                return mFrom;
            }
            set { mFrom = value; ThrowPropertyChangedEvent("From"); }
        }

        /// <summary>
        /// Runs on every property change of From or To. SimpleDateSelectionVM.SetValues sets Year,
        /// Month and Day one by one, so this runs three times per load and may see mixed dates in
        /// between. Each run clears Message first, so the last run decides.
        /// </summary>
        private void TimeRangeChangedHandler(object pSender, System.ComponentModel.PropertyChangedEventArgs pE)
        {
            Message = "";
            if (From == null || To == null) return;
            // IsValid is checked before ToDataTransferObject because building a DateTime from an
            // impossible day, such as 31.2, throws.
            if (!From.IsValid()) { Message = "FromDate is not valid"; return; }
            if (!To.IsValid()) { Message = "ToDate is not valid"; return; }
            DateTime from = From.ToDataTransferObject();
            DateTime to = To.ToDataTransferObject();
            // Equal dates are valid, since the exported range spans whole days.
            if (from.Date > to.Date) { Message = "invalid timeRange"; return; }
        }

        private string mMessage;
        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; ThrowPropertyChangedEvent("Message"); }
        }
        // VM für DateSelection
        public SimpleDateSelectionVM To
        {
            get {
                if (mTo == null)
                {
                    mTo = new SimpleDateSelectionVM() { Day = 1, Year = 2038, Month = 1 };
                    mTo.PropertyChanged += TimeRangeChangedHandler;
                }
                return mTo;
            }
            set { mTo = value; ThrowPropertyChangedEvent("To"); }
        }

        private RelayCommand mSetTimeRangeCommand;
        public RelayCommand SetTimeRangeCommand
        {
            get
            {
                if (mSetTimeRangeCommand == null)
                {
                    mSetTimeRangeCommand = new RelayCommand(SetTodayCommandExecute, SetTodayCommandCanExecute);
                }

                return mSetTimeRangeCommand;
            }
        }

        /// <summary>
        /// The parameter is a string key. "today" sets a one-day range on the current date,
        /// "thisMonth" runs from the first of the current month to today, and any other value
        /// changes nothing.
        /// </summary>
        private void SetTodayCommandExecute(object pObj)
        {
            if (pObj == null) { return; }
            if (To == null || From == null) { return; }
            string condition = pObj.ToString();
            if (condition == "today")
            {
                To.SetValues(DateTime.Now);
                // From and To both get today, a valid one-day range.
                From.SetValues(DateTime.Now);
            }
            else  if( condition == "thisMonth")
            {
                To.SetValues(DateTime.Now);
                DateTime first = DateTime.Now;
                // Keeps the year and month of now and sets the day to 1, dropping the time of day.
                first = new DateTime(first.Year, first.Month, 1);
                From.SetValues(first);
            }
        }

        private bool SetTodayCommandCanExecute(object pObj)
        {
            return true;
        }


        //IConvertableViewModel
        public CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter Model { get; set; }
        /// <summary>
        /// A null model is replaced by a new DateFilter, so Model is never null afterwards; the
        /// dates of a given model are loaded into From and To.
        /// </summary>
        public void SetValues(CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter pModel)
        {
            if (pModel == null) { pModel = new CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter(); }
            else { From.SetValues(pModel.StartDate); To.SetValues(pModel.EndDate); }
            Model = pModel;
        }
        public CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter ToDataTransferObject()
        {
            if (Model == null) { Model = new CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter(); }
            // IsEnabled is written from FilterEnabled here, since the base class only reads it.
            Model.IsEnabled = FilterEnabled;
            // Start and end are widened to whole days: a From and To on the same day yield
            // 00:00:00 to 23:59:59 of that day.
            if (From != null) { Model.StartDate = From.ToDataTransferObject(); Model.StartDate = new DateTime(Model.StartDate.Year, Model.StartDate.Month, Model.StartDate.Day, 0,0,0); }
            if(To!= null) { Model.EndDate = To.ToDataTransferObject(); Model.EndDate = new DateTime(Model.EndDate.Year, Model.EndDate.Month, Model.EndDate.Day, 23, 59, 59); }
            return Model;

        }
    }
}
