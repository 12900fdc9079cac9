/*
 * Represents a numeric mismatch whose Difference is kept equal to Expected minus Current by
 * recomputing it whenever either value changes.
 */
using CytaNex.Helper.ByteList;
using System;

namespace Common_Journal.JournalModels.General.Validation.Details
{
    public class ValueMissmatch : AMissmatch
    {
        private Decimal mExpected;
        private Decimal mCurrent;

        public ValueMissmatch(Decimal pExpected, Decimal pCurrent)
        {

            // The Expected setter first computes a difference against the default Current of zero.
            // The Current setter then corrects it, and the final call repeats the same
            // calculation.
            Expected = pExpected;
            Current = pCurrent;

            SetDifference();
        }

        public Decimal Expected
        {
            get { return mExpected; }
            set { mExpected = value; SetDifference(); }
        }

        public Decimal Current
        {
            get { return mCurrent; }
            set { mCurrent = value;  SetDifference(); }
        }

        /// <summary>
        /// Because this setter is public, a direct assignment lasts only until the next change to
        /// Expected or Current.
        /// </summary>
        public Decimal Difference { get; set; }

        private void SetDifference()
        {
            // Expected 10 and Current 7 give 3; Expected 7 and Current 10 give -3.
            Difference = Expected - Current; 
        }

        public override string ToString()
        {
            return "Expected: " + Expected + "\n" +
                "Current: " + Current + "\n" +
                "Difference: " + Difference;
        }

        public override bool HasMissmatch()
        {
            // Any nonzero difference, positive or negative, counts as a mismatch.
            return Difference != 0;
        }
    }
}
