/*
 * Tracks the progress of one named process as a current element count against a total, and keeps a
 * rounded percentage in step on each increase or when ended.
 */
using System;

namespace Common_Journal.General.StatusReporting
{
    public class ProcessInformation
    {
        public ProcessInformation(string pMessage, int pElementCount = 1):this()
        {
            Message = pMessage;
            ElementCount = pElementCount;
        }

        /// <summary>
        /// The message constructor chains here first and then overwrites both values.
        /// </summary>
        public ProcessInformation()
        {
            Message = "No caption";
            ElementCount = 0;
        }
        public string Message { get; set; }
        private int ElementCount { get; set; }
        private int CurrentElement { get; set; }
        public decimal InPercent { get; set; }

        /// <summary>
        /// Increases the element count by x
        /// 
        /// </summary>
        /// <param name="pIncreaseBy">The p increase by.</param>
        public void IncreaseCurrentElement(int pIncreaseBy = 1)
        {
            CurrentElement += pIncreaseBy;
            RefreshInPercent();
        }

        /// <summary>
        /// Refreshes the percent.
        /// </summary>
        private void RefreshInPercent()
        {
            // A total of zero would divide by zero, so the process is reported at 100 percent
            // instead.
            if (ElementCount == 0)
            {
                InPercent = 100;
                return;
            }
            // Rounded to two places, so 1 of 3 gives 33.33; counts past the total give more than
            // 100.
            InPercent = Math.Round(((decimal)CurrentElement / (decimal)ElementCount) * 100, 2);
        }

        public override string ToString()
        {
            return Message + " " + InPercent + " %";
        }

        public void SetEnded()
        {
            CurrentElement = ElementCount;
            InPercent = 100;
        }
    }
}
