/*
 * Carries the new time for the secure element plus a time-sync flag and a force flag. Copies keep
 * only whole minutes of the time.
 */
using CytaNex.Commands.General.Para;
using System;

namespace CytaNex.Commands.BaseCommands.SetTime
{
    public class UpdateTimeParameter : AParameter
    {
        public UpdateTimeParameter() : base()
        {
        }

        public UpdateTimeParameter(UpdateTimeParameter pOther) : base()
        {
            // Seconds and smaller parts are dropped and the Kind becomes Unspecified, so 14:37:52
            // becomes 14:37:00. ForceUpdate is not taken over and stays false. The source must not
            // be null.
            NewTime = new DateTime(pOther.NewTime.Year, pOther.NewTime.Month, pOther.NewTime.Day, pOther.NewTime.Hour, pOther.NewTime.Minute, 0);
            UseTimeSync = pOther.UseTimeSync;
        }

        /// <summary>
        /// Runs through the copy constructor, so the host time is also cut to the minute.
        /// </summary>
        public UpdateTimeParameter(DateTime paraHostTime) : this(new UpdateTimeParameter() { NewTime = paraHostTime})
        {
        }

        public DateTime NewTime
        {
            get;
            set;
        }

        public bool UseTimeSync
        {
            get;
            set;
        }

        public bool ForceUpdate
        {
            get;
            set;
        }

        public override string ToString()
        {
            return "NewTime: " + NewTime.ToString() + "\n" +
                   "UseTimeSync: " + UseTimeSync.ToString();
        }
    }
}
