using System;
using System.Globalization;
using Common_Journal.Helper.Converter;

namespace Common_Journal.General.Values
{
    /// <summary>
    /// A decimal with a number of decimal places used for formatting and for conversion to and from
    /// an integer with the decimal point removed.
    /// </summary>
    public class DecimalValue
    {
        /// <summary>
        /// Precision stays 0 here, so ToString gives no decimals until it is set.
        /// </summary>
        public DecimalValue()
        {
        }

        /// <summary>
        ///     .ctor
        /// </summary>
        /// <param name="pValue"></param>
        public DecimalValue(decimal pValue)
        {
            Value = pValue;
        }

        /// <summary>
        ///     .ctor
        /// </summary>
        public DecimalValue(decimal pValue, int pPrecision)
        {
            Precision = pPrecision;
            Value = pValue;
        }

        /// <summary>
        ///     .ctor
        /// </summary>
        /// <param name="pAsInt"></param>
        /// <param name="pPrecision"></param>
        public DecimalValue(int pAsInt, int pPrecision)
        {
            // Precision is set before Value so both describe the same scale.
            Precision = pPrecision;
            Value = ConvertHelper.Int2Decimal(pAsInt, pPrecision);
        }

        public int Precision { get; set; }

        public decimal Value { get; set; }

        /// <summary>
        ///     Returns the Value as String with applied precision
        ///     .e.g Value = 0.123456
        ///     ToString -> "0.12"
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            string precision = "F" + Precision;
            return Value.ToString(precision);
        }

        /// <summary>
        ///     Returns the Value without precision
        ///     7,50 -> 750
        /// </summary>
        /// <returns></returns>
        public int GetAsIntegerRemovedPrecision()
        {
            // Formats with exactly Precision decimals and then strips the separator, so 7.5 with
            // precision 2 becomes "7.50" and then 750.
            string precision = "F" + Precision;
            // The Replace calls remove both "." and ",", so a group separator in the current
            // culture's "F" output is removed too. int.Parse throws when the result exceeds the
            // int range.
            return int.Parse(Value.ToString(precision).ToString(CultureInfo.InvariantCulture)
                .Replace(".", "")
                .Replace(",", ""));
        }
    }
}
