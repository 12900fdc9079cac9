/*
 * Records why a validation check failed as one typed mismatch between an expected and a current
 * value, which may be text, a number, bytes or a date. Each constructor or
 * AddExpectedAndCurrentValue call replaces any earlier mismatch rather than adding to it, and
 * ToString and HasValueMissmatch report on whichever one is held.
 */
using System;


using CytaNex.Helper.ByteList;

namespace Common_Journal.JournalModels.General.Validation.Details
{
    public class ValidationDetails
    {
        public ValidationDetails(DateTime pLogTimeA, DateTime pLogTimeB)
        {
            AddExpectedAndCurrentValue(pLogTimeA, pLogTimeB);
        }

        public ValidationDetails(ByteList pBytesA, ByteList pBytesB)
        {
            AddExpectedAndCurrentValue(pBytesA, pBytesB);
        }

        public ValidationDetails(string pStringA, string pStringB)
        {
            AddExpectedAndCurrentValue(pStringA, pStringB);
        }

        /// <summary>
        /// Starts with no mismatch, so HasValueMissmatch is false and ToString returns "No details"
        /// until a value pair is added.
        /// </summary>
        public ValidationDetails()
        {
        }

        /// <summary>
        /// Longs are widened to decimal, which holds every long value exactly, so the numeric
        /// mismatch keeps the full numbers.
        /// </summary>
        public ValidationDetails(long pNumberA, long pNumberB)
        {
            AddExpectedAndCurrentValue((decimal)pNumberA, (decimal)pNumberB);
        }

        public AMissmatch Missmatch { get; set; }

        public override string ToString()
        {
            string erg = "No details";
            if (Missmatch != null)
            {
                erg = Missmatch.ToString();
            }
            return erg;
        }

        public void AddExpectedAndCurrentValue(string pExpected, string pCurrent)
        {
            Missmatch = new StringMissmatch(pExpected, pCurrent);
        }

        public void AddExpectedAndCurrentValue(decimal pExpected, decimal pCurrent)
        {
            Missmatch = new ValueMissmatch(pExpected, pCurrent);
        }

        public void AddExpectedAndCurrentValue(ByteList pSerialAsBytes,
                                                ByteList pProtocolDataSerialNumber)
        {
            Missmatch = new ByteMissmatch(pSerialAsBytes, pProtocolDataSerialNumber);
        }

        /// <summary>
        /// Returns false when nothing was recorded; otherwise the concrete mismatch decides, for
        /// example ValueMissmatch compares its difference with zero.
        /// </summary>
        public bool HasValueMissmatch()
        {
            return (Missmatch != null) && Missmatch.HasMissmatch();
        }

        public void AddExpectedAndCurrentValue(DateTime pDateA, DateTime pDateB)
        {
            Missmatch = new DateMissmatch(pDateA, pDateB);
        }
    }
}
