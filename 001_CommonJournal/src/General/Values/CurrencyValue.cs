/*
 * A decimal amount with a currency code; construction and precision come from DecimalValue.
 */
using Common_Journal.General.ISO;

namespace Common_Journal.General.Values
{
    public class CurrencyValue : DecimalValue
    {
        public CurrencyValue(int pAsInt, CurrencyCode pCurrency, int pPrecision = 2) : base(pAsInt, pPrecision)
        {
            Currency = pCurrency;
        }

        public CurrencyValue(decimal pValue, CurrencyCode pCurrency, int pPrecision = 2) : base(pValue, pPrecision)
        {
            Currency = pCurrency;
        }

        public CurrencyCode Currency { get; set; }

        /// <summary>
        ///     Returns the value as a string with two decimals
        /// </summary>
        /// <param name="pAddCurrency"></param>
        /// <returns></returns>
        public string ToString(bool pAddCurrency)
        {
            string value = "";
            // Always two decimals in the current culture's number format with group separators,
            // ignoring Precision; 1234.5 gives "1,234.50" under an English culture.
            value += Value.ToString("N2");

            // The currency's enum name is appended only when asked for and known.
            if (pAddCurrency && Currency != CurrencyCode.Unknown)
            {
                value += " " + Currency;
            }

            return value;
        }
    }
}
