using System;
using System.Collections.Generic;
using CytaNex.Helper.ByteList;

namespace CytaNex.IF.LogMessageLink
{
    /// <summary>
    ///     Identifies a spiecifc log message.
    /// </summary>
    public class LogMessageLink
    {
        /// <inheritdoc />
        public LogMessageLink(ByteList pSerial, long pSignatureCounter)
        {
            TSESerial = pSerial;
            SignatureCounter = pSignatureCounter;
        }

        /// <summary>
        ///     assume this is the last message; so message index is max. as needed for open/update-transaction.
        /// </summary>
        public LogMessageLink()
        {
        }

        /// <summary>
        ///     the signature counter of the tse the message was created from
        /// </summary>
        public long SignatureCounter { get; set; }

        /// <summary>
        ///     the serial of the tse the message was created from
        /// </summary>
        public ByteList TSESerial { get; set; }

        /// <summary>
        ///     Error reason (compressed) or 'success' if success
        /// </summary>
        public string Error { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            // The prefix is followed directly by "Serial:" without a space.
            var aString = "LML";
            aString += "Serial: " + TSESerial + " ";
            aString += "SC: " + SignatureCounter + " ";
            var error = Error?.Trim();
            if (!string.IsNullOrEmpty(error))
            {
                aString += "Error: " + error;
            }

            return aString;
        }
    }

    /// <summary>
    ///     Maps a communication-respone. One LogMessage for each log-message per TSE.
    /// </summary>
    public class LogMessageLinkList : List<LogMessageLink>
    {
        /// <summary>
        ///     Aggregates the message-list by grouping similar entries by tse/counter.
        /// </summary>
        /// <returns>Mapping of list of counters per tse-id</returns>
        public LogMessageRangeList GetSignatureCounterRangeByTSE()
        {
            // Entries with a null serial are skipped and do not appear in any range.
            var aRange = new LogMessageRangeList();

            foreach (var lle in this)
            {
                if (lle != null && lle.TSESerial != null)
                {
                    // Serials are keyed by their hex text, so two ByteLists with equal bytes share
                    // one range.
                    var aSerial = lle.TSESerial.ToHexadecimalString();
                    aRange.AddValue(aSerial, lle.SignatureCounter);
                }
            }

            return aRange;
        }

        /// <summary>
        ///     Get the lastly added entity.
        /// </summary>
        /// <returns>Last entity</returns>
        public LogMessageLink GetLast()
        {
            // Returns null for an empty list instead of throwing.
            if (Count > 0)
            {
                return this[Count - 1];
            }

            return null;
        }

        /// <summary>
        ///     Joins the errors of all entries, each followed by a blank.
        /// </summary>
        /// <returns>The joined errors</returns>
        public string GetErrorsAsString()
        {
            var aString = "";
            foreach (var lle in this)
            {
                if (lle != null && !string.IsNullOrEmpty(lle.Error))
                {
                    aString += lle.Error + " ";
                }
            }

            return aString;
        }

        /// <summary>
        ///     Tse Serials contained in this list.
        /// </summary>
        /// <returns></returns>
        public List<string> TSESerials()
        {
            var aList = new List<string>();
            foreach (var message in this)
            {
                // Unlike GetSignatureCounterRangeByTSE, a null entry or null serial throws here.
                var aSerial = message.TSESerial.ToHexadecimalString();
                if (!aList.Contains(aSerial))
                {
                    aList.Add(aSerial);
                }
            }

            return aList;
        }

        /// <summary>
        ///     Unordered list of distinct TSE serial number
        /// </summary>
        /// <returns>List of serialnumber as hex</returns>
        public IEnumerable<string> GetAllTSESerials()
        {
            var tmpRes = new List<string>();
            foreach (var message in this)
            {
                // Same as TSESerials: a null entry or serial throws, and order is first
                // occurrence.
                var serial = message.TSESerial.ToHexadecimalString();
                if (!tmpRes.Contains(serial))
                {
                    tmpRes.Add(serial);
                }
            }

            return tmpRes;
        }
    }

    /// <summary>
    ///     Identified a range in a given stored message
    /// </summary>
    public class LogMessageRange
    {
        /// <summary>
        ///     In our case the TSE's public data...
        /// </summary>
        public string SerialTSE { get; set; }

        /// <summary>
        ///     Minimal counter value for the range
        /// </summary>
        public long SigCounterMin { get; set; }

        /// <summary>
        ///     Maximal counter value for the range
        /// </summary>
        public long SigCounterMax { get; set; }

        /// <summary>
        ///     Checks whether the given counter lies within this range.
        /// </summary>
        /// <param name="pSignatureCounter">Counter</param>
        /// <returns>True if the message is constrained in the way similar to this rule</returns>
        public bool ContainedInRange(long pSignatureCounter)
        {
            // Both bounds are inclusive: a range 5..9 contains 5 and 9.
            return SigCounterMin <= pSignatureCounter && !(SigCounterMax < pSignatureCounter);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var aString = "";
            aString += "Ser: " + SerialTSE;
            aString += "SigS " + SigCounterMin + " SigE " + SigCounterMax + "\n";
            return aString;
        }
    }

    /// <summary>
    ///     Further aggregation for <see cref="LogMessageRange" />
    /// </summary>
    public class LogMessageRangeList : List<LogMessageRange>
    {
        /// <inheritdoc />
        public LogMessageRangeList(LogMessageRangeList pOtherLogMessageRange)
        {
        }

        /// <inheritdoc />
        public LogMessageRangeList()
        {
        }

        /// <summary>
        ///     Adds a value to current collection, aggregates it into ranges.
        /// </summary>
        /// <param name="pSerial">Serial of tse</param>
        /// <param name="pCounter">Counter retrieve from tse</param>
        public void AddValue(string pSerial, long pCounter)
        {
            // A range holds only its minimum and maximum, not each counter; adding 3, 7 and 5
            // gives 3..7, so ContainsRange also accepts counters never added, such as 4.
            var range = GetByTSESerial(pSerial);
            if (range != null)
            {
                // A new range starts with min equal to max, so one value can never be both below
                // min and above max and the else-if misses no case.
                if (range.SigCounterMin > pCounter)
                {
                    range.SigCounterMin = pCounter;
                }
                else if (range.SigCounterMax < pCounter)
                {
                    range.SigCounterMax = pCounter;
                }
            }
            else
            {
                // A null or empty serial is never found by GetByTSESerial, so each such add
                // creates a separate range.
                var newRange = new LogMessageRange
                {
                    SerialTSE = pSerial,
                    SigCounterMax = pCounter,
                    SigCounterMin = pCounter
                };

                Add(newRange);
            }
        }

        private LogMessageRange GetByTSESerial(string pSerial)
        {
            if (string.IsNullOrEmpty(pSerial))
            {
                return null;
            }

            foreach (var range in this)
            {
                if (range != null && !string.IsNullOrEmpty(range.SerialTSE))
                {
                    if (range.SerialTSE == pSerial)
                    {
                        return range;
                    }
                }
            }

            return null;
        }

        /// <summary>
        ///     Check if the rangelist contains the given tse and if the counter is contained
        /// </summary>
        /// <param name="pTSESerial"></param>
        /// <param name="pSignatureCounter"></param>
        /// <returns></returns>
        public bool ContainsRange(ByteList pTSESerial, long pSignatureCounter)
        {
            // Unlike AddValue, a null serial throws instead of being ignored.
            if (pTSESerial == null)
            {
                throw new ArgumentNullException("pTSESerial");
            }

            var logMessageRange = GetByTSESerial(pTSESerial.ToHexadecimalString());
            if (logMessageRange == null)
            {
                return false;
            }

            if (logMessageRange.ContainedInRange(pSignatureCounter))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Checks whether this list contains the given message-range rule for tse serial.
        /// </summary>
        /// <param name="pSerial">serial of tse, given by hex</param>
        /// <returns>True if rule in this list exists, false otherwsie</returns>
        public bool ContainsTSE(string pSerial)
        {
            foreach (var range in this)
            {
                if (range != null)
                {
                    if (range.SerialTSE == pSerial)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var str = "";
            foreach (var r in this)
            {
                str = str + r + "\n";
            }

            return str;
        }
    }
}
