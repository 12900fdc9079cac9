/*
 * Wraps a single decimal as an object whose ToString gives just the number, formatted for the
 * current culture.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures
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
