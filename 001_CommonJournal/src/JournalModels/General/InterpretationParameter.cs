/*
 * Holds optional filters for interpreting journals: a date range, log message ranges, an ID range
 * and an index range, where a null property means that filter is not set. The analysers read
 * DateFilter from here to restrict which log messages they count.
 */
using CytaNex.IF.LogMessageLink;
using Common_Journal.General;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.SecurityData.Pure.InterpreterOld;

namespace Common_Journal.JournalModels.General
{
    /// <summary>
    /// this class is used to specifiey addtional parameter or filter while interprting the security mechanisms journal and the data journal
    /// </summary>
    public class InterpretationParameter
    {
        /// <summary>
        /// A null pOther leaves every property null. Otherwise the date, log message and ID filters
        /// are rebuilt through their own constructors from pOther's values, while IndexRange stays
        /// null.
        /// </summary>
        public InterpretationParameter(InterpretationParameter pOther)
        {
            if (pOther == null) { return; }
            DateFilter = pOther.DateFilter == null ? null : new TimeRange(pOther.DateFilter);
            LogMessageRange = pOther.LogMessageRange == null ? null : new LogMessageRangeList(pOther.LogMessageRange);
            IDFilter = pOther.IDFilter == null ? null : new NumberRange(pOther.IDFilter);
        }

        public InterpretationParameter()
        {
        }

        public TimeRange DateFilter { get; set; }
        public LogMessageRangeList LogMessageRange { get; set; }
        public NumberRange IDFilter { get; set; }

        public IndexRange IndexRange { get; set; }

        /// <summary>
        /// Concatenates a labeled part for each set filter, with no separator between parts, and
        /// returns an empty string when none is set; IDFilter does not appear in the text.
        /// </summary>
        public override string ToString()
        {
            string RetVal = "";
            if (DateFilter != null)
            {
                RetVal = RetVal + "DateFilter: " +  DateFilter?.ToString();
            }
            if (LogMessageRange != null)
            {
                RetVal = RetVal + "LogMessageRange: " + LogMessageRange?.ToString();
            }
            if (IndexRange != null)
            {
                RetVal = RetVal + "IndexRange: " + IndexRange?.ToString();
            }

            return RetVal;
        }
    }
}
