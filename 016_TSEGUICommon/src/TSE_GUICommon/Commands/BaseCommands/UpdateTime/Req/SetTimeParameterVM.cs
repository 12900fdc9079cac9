/*
 * Edits a set-time parameter as separate year, month, day, hour and minute fields plus a time-sync
 * flag. SetValues splits the model's NewTime into those fields. ToDataTransferObject rebuilds a
 * DateTime from them with seconds set to zero and writes it back, together with the flag, into the
 * same model. Clear starts over from a new UpdateTimeParameter, and SetCurrentSystemTimeCommand
 * fills the fields from the local clock.
 */
using CytaNex.Commands.BaseCommands.SetTime;
using System;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.UpdateTime.Req
{
    public class SetTimeParameterVM : ACommandParameterVM , IConvertableViewModel<UpdateTimeParameter>
    {
        /// <summary>
        /// The setters do not check ranges. An impossible date such as Month 2, Day 30 is only
        /// rejected when GetAsDateTime calls the DateTime constructor, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private bool mUseTimeSync;
        private int mYear;
        private int mMonth;
        private int mDay;
        private int mHours;
        private int mMinutes;
        public bool UseTimeSync
        {
            get
            {
                return mUseTimeSync;
            }
            set
            {
                mUseTimeSync = value;
                ThrowPropertyChangedEvent("UseTimeSync");
            }
        }
        public int Year
        {
            get
            {
                return mYear;
            }
            set
            {
                mYear = value;
                ThrowPropertyChangedEvent("Year");
            }
        }
        public int Month
        {
            get
            {
                return mMonth;
            }
            set
            {
                mMonth = value;
                ThrowPropertyChangedEvent("Month");
            }
        }
        public int Day
        {
            get
            {
                return mDay;
            }
            set
            {
                mDay = value;
                ThrowPropertyChangedEvent("Day");
            }
        }
        public int Hours
        {
            get
            {
                return mHours;
            }
            set
            {
                mHours = value;
                ThrowPropertyChangedEvent("Hours");
            }
        }
        public int Minutes
        {
            get
            {
                return mMinutes;
            }
            set
            {
                mMinutes = value;
                ThrowPropertyChangedEvent("Minutes");
            }
        }

        public SetTimeParameterVM(UpdateTimeParameter pModel) : base(pModel)
        {
            this.SetValues(pModel);
            // The caption is set after SetValues, so loading a model never changes it.
            Caption = "SetTimeParameter";
        }

        /// <summary>
        /// Starts from a new UpdateTimeParameter, so Model is never null after construction.
        /// </summary>
        public SetTimeParameterVM() : this(new UpdateTimeParameter())
        {

        }

        public override void Clear()
        {
            // Passing null replaces Model with a new UpdateTimeParameter and loads the fields from
            // its NewTime.
            SetValues(null);
        }

        public UpdateTimeParameter Model { get; set; }

        public void SetValues(UpdateTimeParameter pModel)
        {
            // Replacing null here keeps Model non-null, which ToDataTransferObject relies on.
            if (pModel == null)
            {
                pModel = new UpdateTimeParameter();
            }
            Model = pModel;
            UseTimeSync = pModel.UseTimeSync;
            SetByDate(pModel.NewTime);
        }

        public UpdateTimeParameter ToDataTransferObject()
        {
            // Seconds are lost on the round trip: a model time of 14:05:37 comes back as 14:05:00.
            Model.NewTime = GetAsDateTime();
            Model.UseTimeSync = UseTimeSync;
            return Model;
        }

        private RelayCommand mSetCurrentSystemTimeCommand;
        public RelayCommand SetCurrentSystemTimeCommand
        {
            get
            {
                if(mSetCurrentSystemTimeCommand == null)
                {
                    // Created once on first read, so every binding gets the same command instance.
                    mSetCurrentSystemTimeCommand = new RelayCommand(this.SetCurrentSystemTimeCommandExecute, this.SetCurrentSystemTimeCommandCanExecute);
                }
                return mSetCurrentSystemTimeCommand;
            }
        }

        private bool SetCurrentSystemTimeCommandCanExecute(object obj)
        {
            return true;
        }

        private void SetCurrentSystemTimeCommandExecute(object obj)
        {
            // Uses local time, and SetByDate keeps only the minute, so seconds are dropped here as
            // well.
            SetByDate(DateTime.Now);
        }

        public DateTime GetAsDateTime()
        {
            // Builds from the five fields in order. Any value out of range for DateTime throws
            // here.
            return new DateTime(Year, Month, Day, Hours, Minutes, 0);
        }

        public void SetByDate(DateTime dateTime)
        {
            // Each setter raises its own change event, so one call sends five separate
            // notifications.
            Year = dateTime.Year;
            Month = dateTime.Month;
            Day = dateTime.Day;
            Hours = dateTime.Hour;
            Minutes = dateTime.Minute;
        }

    }
}
