/*
 * Holds the displayed state of one host: its main status, a clock view model and a running receipt
 * counter. Each of these raises a property change when set, so bound views refresh. A new instance
 * starts PoweredDown, and receipt numbers are handed out by incrementing the counter.
 */
using log4net;
using log4net.Core;

using TSE_GUICommon.General;

using MD_TSE_GUI.VM.Host.Clock;

namespace MD_TSE_GUI.VM.Host.HostStatus
{
    public class HostStateVM : ABaseVM
    {
        private HostMainStatus mHostState;
        private ClockVM mHostClock;
        private int mCurrentReceiptNumber;

        public HostStateVM()
        {
            AsEnum = HostMainStatus.PoweredDown;
        }

        #region HostState
        public HostMainStatus AsEnum
        {
            get
            {
                return mHostState;
            }
            set
            {
                mHostState = value;
                ThrowPropertyChangedEvent("AsEnum");
            }
        }
        #endregion HostState

        #region Host Clock
        public ClockVM HostClock
        {
            get
            {
                if (mHostClock == null)
                {
                    mHostClock = new ClockVM();
                }
                return mHostClock;
            }
            set
            {
                mHostClock = value;
                ThrowPropertyChangedEvent("HostClock");
            }
        }
        #endregion Host Clock

        #region Computation
        /// <summary>
        /// Any status other than PoweredDown counts as powered up.
        /// </summary>
        public bool IsPoweredUp()
        {
            return AsEnum != HostMainStatus.PoweredDown;
        }

        public int CurrentReceiptNumber
        {
            get
            {
                return mCurrentReceiptNumber;
            }
            set
            {
                mCurrentReceiptNumber = value;
                ThrowPropertyChangedEvent("CurrentReceiptNumber");
            }
        }

        /// <summary>
        /// Increments through the CurrentReceiptNumber setter so the change is announced, then
        /// returns the new value. With the counter at 41, the call stores and returns 42. A fresh
        /// instance starts at 0, so its first number is 1.
        /// </summary>
        public long AssignNewReceiptNumber()
        {
            int lCurrentReceiptNumber = CurrentReceiptNumber + 1;
            CurrentReceiptNumber = lCurrentReceiptNumber;
            return lCurrentReceiptNumber;
        }

        #endregion Computation
    }
}
