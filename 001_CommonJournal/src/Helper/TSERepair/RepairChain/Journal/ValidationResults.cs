using System.Collections.Generic;
using Common_Journal.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal
{
    /// <summary>
    /// Keeps at most one result per serial: each Add method updates the entry found by serial, or
    /// appends a new one holding only that field.
    /// </summary>
    public class ValidationResults : List<ValidationResult>
    {
        /// <summary>
        /// Replaces any time range already stored for the serial; it never merges ranges.
        /// </summary>
        public void AddTimeRange(string pSerial, TimeRange pTimeRange)
        {
            var element = GetBySerial(pSerial);

            if (element == null)
            {
                var rslt = new ValidationResult
                {
                    Serial = pSerial,
                    TimeRange = pTimeRange
                };
                Add(rslt);
            }
            else
            {
                element.TimeRange = pTimeRange;
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive serial match; null entries are skipped, and a
        /// null serial matches an entry whose serial is null.
        /// </summary>
        private ValidationResult GetBySerial(string pSerial)
        {
            foreach (ValidationResult validationResult in this)
            {
                if (validationResult != null)
                {
                    if (validationResult.Serial == pSerial)
                    {
                        return validationResult;
                    }
                }
            }
            return null;
        }

        public void AddCompleteness(string pSerial, Ratio pCompleteness)
        {
            var element = GetBySerial(pSerial);

            if (element == null)
            {
                var rslt = new ValidationResult
                {
                    Serial = pSerial,
                    Completeness = pCompleteness
                };
                Add(rslt);
            }
            else
            {
                element.Completeness = pCompleteness;
            }
        }

        /// <summary>
        /// Like the other Add methods, this overwrites the previous range for the serial rather
        /// than combining them.
        /// </summary>
        public void AddReceiptNumberRange(string pSerial, NumberRanges pReceiptNumberRange)
        {
            var element = GetBySerial(pSerial);

            if (element == null)
            {
                var rslt = new ValidationResult
                {
                    Serial = pSerial,
                    ReceiptNumberRange = pReceiptNumberRange
                };
                Add(rslt);
            }
            else
            {
                element.ReceiptNumberRange = pReceiptNumberRange;
            }
        }

        /// <summary>
        /// One line per non-null result, each ended by a newline; an empty list gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            string rslt = "";
            foreach (ValidationResult validationResult in this)
            {
                if (validationResult != null)
                {
                    rslt += validationResult + "\n";
                }
            }
            return rslt;
        }
    }
}
