/*
 * Wraps one integer count, set at construction or later, whose text form is just that number.
 */
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures
{
    public class Counter
    {
        public Counter()
        {

        }
        public Counter(int pInt)
        {
            Value = pInt;
        }

        public int Value { get; set; }

        /// <summary>
        /// A Value of 42 gives "42".
        /// </summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
