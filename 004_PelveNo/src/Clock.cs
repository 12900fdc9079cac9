/*
 * Keeps a software clock: SetCurrentTime seeds Current and starts a dispatcher timer, and each
 * tick adds one second to Current and then raises Ticked.
 */
using System;
using System.Windows.Threading;


namespace PelveNo
{
    public class Clock
    {
        #region Local Variables


        DispatcherTimer mTickTimer;


        #endregion Local Variables


        #region Properties


        public DateTime Current { get; set; }
        public event EventHandler Ticked;
        private bool Synctime { get; set; }

        #endregion Properties

        #region Private Function

        void InitUpdateTicker(int pSeconds)
        {
            // The timer is built only once, so later calls keep the first interval and single Tick
            // subscription and just restart it.
            if (mTickTimer == null)
            {
                mTickTimer = new DispatcherTimer();
                mTickTimer.Tick += new EventHandler(TimerTickHandler);
                mTickTimer.Interval = new TimeSpan(0, 0, pSeconds);
            }
            mTickTimer.Start();
        }

        void TimerTickHandler(object sender, EventArgs e)
        {
            // Advances by a fixed second, matching the 1-second interval SetCurrentTime requests.
            Current = Current.AddSeconds(1);
            // Raised after Current is updated, so handlers read the new time.
            Ticked?.Invoke(this, EventArgs.Empty);
        }


        #endregion Private Function


        #region Public Function

        public void SyncTime(bool pActive)
        {
            Synctime = pActive;
        }
        public void SetCurrentTime(DateTime pTimeToSet)
        {
            Current = pTimeToSet;
            InitUpdateTicker(1);
        }

        #endregion Public Function
    }
}
