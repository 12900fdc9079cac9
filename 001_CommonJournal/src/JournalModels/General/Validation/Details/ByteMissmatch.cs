/*
 * Compares expected and actual byte lists. The difference is computed once, in the constructor,
 * from array copies of both lists.
 */
using CytaNex.Helper.ByteList;
using ByteDif = CytaNex.Helper.ByteList.ByteDif;
using System.Collections.Generic;
using System.Linq;


namespace Common_Journal.JournalModels.General.Validation.Details
{
    public class ByteMissmatch : AMissmatch
    {
        #region Constructors

        /// <summary>
        /// A null argument makes the constructor throw when that list is turned into an array.
        /// Setting Expected or Actual afterwards does not recompute Difference.
        /// </summary>
        public ByteMissmatch(ByteList pSerialAsBytes, ByteList pProtocolDataSerialNumber)
        {
            this.Expected = pSerialAsBytes;
            this.Actual = pProtocolDataSerialNumber;

            this.SetDifference();
        }

        #endregion

        #region Private Methods

        private void SetDifference()
        {
            this.Difference = ByteDif.ByteArrayDifference.CreateDif(this.Expected.ToArray(), this.Actual.ToArray());
        }

        #endregion

        #region Properties

        public ByteList Expected { get; set; }

        public ByteList Actual { get; set; }

        public List<int> Difference { get; set; }
        #endregion

        /// <summary>
        /// A null or empty Difference counts as no mismatch.
        /// </summary>
        public override bool HasMissmatch()
        {
            return this.Difference != null&&this.Difference.Count>0;
        }
        public override string ToString()
        {
            return "Expected: " + this.Expected?.ToString() + "\nCurrent: " + this.Actual?.ToString();
        }
    }
}
