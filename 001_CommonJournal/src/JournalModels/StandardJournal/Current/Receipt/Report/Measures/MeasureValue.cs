/*
 * Wraps a single decimal value, defaulting to 0; ToString prints it in the current culture's
 * number format.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures
{
    public class MeasureValue
    {
        public MeasureValue()
        {
            
        }
        public MeasureValue(decimal pValue)
        {
            Value = pValue;
        }

        public decimal Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
