using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using log4net;

namespace Common_Journal.General.StatusReporting
{
    /// <summary>
    ///     Base class for a component, that reports its processing status.
    /// </summary>
    public abstract class AStatusReportingComponent
    {
        [IgnoreDataMember]
        [XmlIgnore]
        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Statuscontrol

        [IgnoreDataMember]
        [XmlIgnore]
        private DateTime LastStatusReport { get; set; }
        

        [IgnoreDataMember]
        [XmlIgnore]
        public DateTime StartTime { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public DateTime EndTime { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public TimeSpan Duration { get; set; }
        #endregion

        public event StatusChangedEvent StatusChanged;

        protected virtual void OnStatusChanged(object pSender, StatusChangedEventArgs pArgs, bool pForceReporting)
        {
            if (!pForceReporting)
            {
                if (!StatusShouldBeReported())
                {
                    return;
                }
            }

            var handler = StatusChanged;
            if (handler != null)
            {
                handler(pSender, pArgs);
            }

            LastStatusReport = DateTime.Now;
        }

        #region Classes

        /// <summary>
        ///     Contains information about the processes the source file processor is currently doing.
        /// </summary>
        public class StatusChangedEventArgs
        {
            /// <summary>
            ///     Gets or sets the main process.
            /// </summary>
            /// <value>
            ///     The main process.
            /// </value>
            public ProcessInformation MainProcess { get; set; }

            public override string ToString()
            {
                return
                    "Main: " + MainProcess + "\n" +
                    " Sub: ";
            }
        }
        #endregion

        public delegate void StatusChangedEvent(object pSender, StatusChangedEventArgs pArgs);

        /// <summary>
        ///     Gets or sets the main process information.
        /// </summary>
        /// <value>
        ///     The main process information.
        /// </value>
        [IgnoreDataMember]
        [XmlIgnore]
        public ProcessInformation MainProcessInformation { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        protected double StatusReportingIntervalInSeconds = 0.5;

        protected void ReportStatus(bool pForceReporting = false)
        {
            OnStatusChanged(this, new StatusChangedEventArgs
            {
                MainProcess = MainProcessInformation
            }, pForceReporting);
        }

        /// <summary>
        ///     Inits the main process.
        /// </summary>
        /// <param name="pName">Name of the p.</param>
        /// <param name="pElementCount">The p element count.</param>
        public void InitMainProcess(string pName, int pElementCount)
        {
            Log.Info("Process started: " + pName);
            MainProcessInformation = new ProcessInformation(pName, pElementCount);
            TrackStart();
        }

        public void ReportProcessEnded()
        {
            TrackEnd();
            if (MainProcessInformation != null)
            {
                MainProcessInformation.InPercent = 100;
                MainProcessInformation.SetEnded();
            }
            ReportStatus(true);
        }

        /// <summary>
        ///     Increases the main process.
        /// </summary>
        /// <param name="pIncreaseBy">The p increase by.</param>
        public void ReportMainProgress(int pIncreaseBy = 1)
        {
            if (MainProcessInformation != null)
            {
                MainProcessInformation.IncreaseCurrentElement(pIncreaseBy);
            }

            ReportStatus();
        }

        /// <summary>
        ///     Reports the status by the child components delegate
        /// </summary>
        /// <param name="pSender">The p sender.</param>
        /// <param name="pArgs">The p args.</param>
        protected void ReportMainStatusHandler(object pSender, StatusChangedEventArgs pArgs)
        {
            if (pArgs == null)
            {
                return;
            }
            MainProcessInformation = pArgs.MainProcess;
            ReportStatus();
        }
        #region Statuscontrol
        /// <summary>
        /// Tracks the start.
        /// </summary>
        protected void TrackStart()
        {
            StartTime = DateTime.Now;
        }

        protected void TrackEnd()
        {
            EndTime = DateTime.Now;
            Duration = GetDuration();
            ReportStatus(true);
        }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        /// <returns></returns>
        protected TimeSpan GetDuration()
        {
            return EndTime - StartTime;
        }

        private bool StatusShouldBeReported()
        {
            return (((DateTime.Now - LastStatusReport).TotalSeconds) >= StatusReportingIntervalInSeconds);
        }
        #endregion
    }
}
