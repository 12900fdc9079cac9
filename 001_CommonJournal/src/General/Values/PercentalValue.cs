/*
 * A decimal percentage whose text form is the value followed by a percent sign.
 */
namespace Common_Journal.General.Values
{
    public class PercentalValue : DecimalValue
    {
        public PercentalValue()
        {
        }

        public PercentalValue(decimal pValue) : base(pValue)
        {
        }

        public PercentalValue(int pAsInt, int pPrecision) : base(pAsInt, pPrecision)
        {
        }

        public override string ToString()
        {
            // Uses the value's default format and ignores Precision; 19.5 gives "19.5%" in a
            // culture with a point separator.
            return Value + "%";
        }
    }
}
