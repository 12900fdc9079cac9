/*
 * Formats values for the taxonomy. Dates become an ISO-8601 style local timestamp with a UTC
 * offset, and version numbers become "major.minor".
 */
using System;
using System.Globalization;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.Taxonomie.Current.Helper
{
    public static class TaxonomieFormatter
    {
        /// <summary>
        /// The offset comes from the machine's current time zone for this date. A date at hour 8,
        /// minute 7, second 9 in a zone one hour ahead gives "…T08:07:09+01:00".
        /// </summary>
        public static string DateToTaxoTimestamp(DateTime pDate)
        {
            var localZone = TimeZone.CurrentTimeZone;

            var offset = localZone.GetUtcOffset(pDate);

            string month = ConvertPartOfDateToNumber(pDate.Month, 2);
            string day = ConvertPartOfDateToNumber(pDate.Day, 2);
            string hour = ConvertPartOfDateToNumber(pDate.Hour, 2);
            string minute = ConvertPartOfDateToNumber(pDate.Minute, 2);
            string second = ConvertPartOfDateToNumber(pDate.Second, 2);
            string year = ConvertPartOfDateToNumber(pDate.Year, 4);

            string returnVal = $"{year}-{month}-{day}T{hour}:{minute}:{second}";
            // Duration strips the sign, which is written separately. A TimeSpan of -05:00:00
            // prints "05:00:00", and the first five characters give "05:00", so the suffix is
            // "-05:00".
            returnVal += (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString().Substring(0,5);

            return returnVal;
        }


        /// <summary>
        /// Build and any further parts are dropped, so Major 1 and Minor 2 give "1.2".
        /// </summary>
        public static string SoftwareVersion2TaxonomyVersion(SoftwareVersionNumber pVersion)
        {
            string returnVal = $"{pVersion.Major}.{pVersion.Minor}";
            return returnVal;
        }

        /// <summary>
        /// Pads on the left with zeros up to pTargetSize, so 7 with size 2 gives "07" and year 5
        /// with size 4 gives "0005". Longer values are returned unchanged.
        /// </summary>
        private static string ConvertPartOfDateToNumber(int pPartly, int pTargetSize = 2)
        {
            string partStr = pPartly.ToString(CultureInfo.InvariantCulture); 
            var curLen = partStr.Length;
            if (curLen < pTargetSize)
            {
                string preZeros = "";
                for (int i = curLen; i < pTargetSize; i++)
                {
                    preZeros += "0";
                }
                partStr = preZeros + partStr;
            }

            return partStr;
        }
    }
}
