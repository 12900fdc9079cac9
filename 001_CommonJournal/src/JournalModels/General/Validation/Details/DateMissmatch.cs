/*
 * Holds an expected and an actual point in time for a validation detail.
 */
using System;

namespace Common_Journal.JournalModels.General.Validation.Details
{
    public class DateMissmatch : AMissmatch
    {
        #region Constructors

        public DateMissmatch(DateTime pExpected, DateTime pActual)
        {
            this.Expected = pExpected;
            this.Actual = pActual;
        }

        #endregion

        #region Properties

        public DateTime Expected { get; set; }

        public DateTime Actual { get; set; }

        #endregion

        /// <summary>
        /// DateTime equality compares ticks only, so equal clock values that differ only in Kind
        /// (local or UTC) count as a match.
        /// </summary>
        public override bool HasMissmatch()
        {
          return  this.Expected != this.Actual;
        }

        public override string ToString()
        {
            return "Expected: " + this.Expected.ToString() + "\nCurrent: " + this.Actual.ToString();
        }
    }
}
