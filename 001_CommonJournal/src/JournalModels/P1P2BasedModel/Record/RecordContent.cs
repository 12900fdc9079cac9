/*
 * Holds the text fields of one record as a list of strings and reads them as typed values. An
 * index at or beyond Count reads as an empty string. Numeric getters turn empty, malformed or
 * overflowing text into 0 instead of throwing. The date getter throws instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Record
{
    public class RecordContent : List<String>
    {
        public String GetContentAsString(int pIndex = 0)
        {
            if (!ContentExistsAt(pIndex))
            {
                return "";
            }
            return this[pIndex];
        }
        /// <summary>
        /// There is no guard here: a missing field gives "", and DateTime.Parse throws on it. Text
        /// is parsed with the current culture.
        /// </summary>
        public DateTime GetContentAsDateTime(int pIndex = 0)
        {
            String content = GetContentAsString(pIndex);
            return DateTime.Parse(content);
        }

        /// <summary>
        /// Returns 0 for missing, empty, non-numeric or out-of-range text, for example
        /// "99999999999999999999". A stored "0" therefore cannot be told apart from a failure.
        /// </summary>
        public long GetContentAsLong(int pIndex = 0)
        {
            String content = GetContentAsString(pIndex);

            if (String.IsNullOrEmpty(content))
            {
                return 0;
            }
            try
            {
                return Int64.Parse(content);
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        public decimal GetContentAsDecimal(int pIndex = 0)
        {




            try
            {
                String content = GetContentAsString(pIndex);

                if (String.IsNullOrEmpty(content))
                {
                    return 0;
                }

                // Turns ',' into '.' before parsing with the invariant culture, so "12.50" and
                // "12,50" both read as 12.5 regardless of the current culture.
                content = content.Replace(",", ".");

                
                return decimal.Parse(content, CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// Same rules as GetContentAsLong but within Int32 range, so "3000000000" overflows and
        /// yields 0.
        /// </summary>
        public int GetContentAsInt(int pI = 0)
        {
            String content = GetContentAsString(pI);

            if (String.IsNullOrEmpty(content))
            {
                return 0;
            }
            try
            {
                int intResult = Int32.Parse(content);
                return intResult;
            }
            catch (Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// Lists each field with its index, one per line, for example "0: A\r\n1: B\r\n".
        /// </summary>
        public override string ToString()
        {
            var result = "";

            var counter = 0;
            foreach (var v in this)
            {
                result += counter + ": " + v + "\r\n";
                counter++;
            }
            return result;
        }

        /// <summary>
        /// Stores the decimal value as string, using '.' as decimal separator.
        /// </summary>
        /// <param name="pIndex"></param>
        /// <param name="pValue"></param>
        public void SetContent(int pIndex, decimal pValue)
        {

            // Only overwrites an existing field and never appends. An index of Count or more
            // throws.
            if (Count - 1 >= pIndex)
            {
                
                // The default decimal format uses the current culture's separator. The replacement
                // makes 12.5 stored as "12.5" even under a comma culture.
                var number = pValue.ToString();

              

                number = number.Replace(',', '.');

               
                this[pIndex] = number;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Splits the field into single digits and skips every character that does not parse, so
        /// "12-3a" gives [1, 2, 3]. A missing field gives an empty list.
        /// </summary>
        public List<int> GetContentAsSingleNumbers(int pI)
        {
            var result = new List<int>();

            if (!ContentExistsAt(pI))
            {
                return result;
            }

            var content = GetContentAsString(pI);


            if (!String.IsNullOrEmpty(content))
            {
                foreach (var c in content)
                {
                    try
                    {
                        int number = int.Parse(c.ToString());
                        result.Add(number);
                    }
                    catch (Exception e)
                    {
                        continue;
                    }
                }
            }
            return result;
        }

        private bool ContentExistsAt(int pI)
        {
            return Count > pI;
        }
       

        
    }
}
