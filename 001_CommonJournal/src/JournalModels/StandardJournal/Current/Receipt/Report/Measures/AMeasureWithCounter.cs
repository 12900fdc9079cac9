/*
 * Extends a measure with two decimal counters, one per position and one per receipt, which callers
 * raise through the Increase methods. The counter constructor argument fills only
 * CounterPositionLevel; CounterReceiptLevel stays 0 until it is increased or set.
 */
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures
{
    /// <summary>
    /// Basisklasse die für alle Messdaten ausgeweitet werden kann, bei denen dne Belehgzähler relevant ist.
    /// </summary>
    public abstract class AMeasureWithCounter : AMeasure
    {
        protected AMeasureWithCounter(int pCounter, decimal pAmount)
            : base(pAmount)
        {
            CounterPositionLevel = pCounter;
        }

        protected AMeasureWithCounter()
        {
        }

        /// <summary>
        /// The default step is 1, and any decimal is added, including a negative one: a counter at
        /// 4 followed by IncreaseCounterPositionLevel(-1) gives 3.
        /// </summary>
        public void IncreaseCounterPositionLevel(decimal pValue = 1)
        {
            CounterPositionLevel += pValue;
        }

        public void IncreaseCounterReceiptLevel(decimal pValue = 1)
        {
            CounterReceiptLevel += pValue;
        }

        /// <summary>
        /// Counter zum Beleg
        /// </summary>
        public decimal CounterReceiptLevel {get; set;}

        /// <summary>
        /// Counter zur Position
        /// </summary>
        public decimal CounterPositionLevel {get;set;}

        public override string ToString()
        {
            string retVal = base.ToString() + " Count (pos): " + CounterPositionLevel + " Count (rec): " + CounterReceiptLevel + " Amount: " + Value;
            return retVal;
        }

        /// <summary>
        /// This hides the base method instead of overriding it, so the counters are checked only
        /// when the static type is AMeasureWithCounter or a subclass.
        /// </summary>
        public bool HasAnyValue()
        {
            return Value != 0 || CounterPositionLevel != 0 || CounterReceiptLevel != 0;

        }
    }
}
