/*
 * Formats values as strings for the taxonomy export. A date becomes an ISO-8601-like timestamp
 * carrying the local UTC offset, and a software version becomes major.minor. A small helper
 * zero-pads the date parts to two digits, or to four for the year.
 */
using System.Globalization;
using System;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper
{
    public static class TaxonomieFormatter
    {
        /// <summary>
        /// Konvertiert einen Datum in das Format der Taxonomie-Spezifikation
        /// </summary>
        public static string DateToTaxoTimestamp(DateTime pDate)
        {
            // The offset is the local time zone's offset at pDate, so it can differ between summer
            // and winter dates.
            var utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(pDate);
            var month = ConvertPartOfDateToNumber(pDate.Month);
            var day = ConvertPartOfDateToNumber(pDate.Day);
            var hour = ConvertPartOfDateToNumber(pDate.Hour);
            var minutes = ConvertPartOfDateToNumber(pDate.Minute);
            var seconds = ConvertPartOfDateToNumber(pDate.Second);
            var year = ConvertPartOfDateToNumber(pDate.Year, 4);
            // The sign follows the offset; a negative offset such as "-05:00:00" gives "-05:00".
            // Example: 2024-03-05 08:07:09 in UTC+1 gives "2024-03-05T08:07:09+01:00".
            return year + "-" + month + "-" + day + "T" + hour + ":" + minutes + ":" + seconds + (utcOffset < TimeSpan.Zero ? "-" : "+") +
                   utcOffset.Duration().ToString().Substring(0, 5);
        }

        public static string SoftwareVersion2TaxonomyVersion(SoftwareVersionNumber pVersion)
        {
            // Only major and minor are used: version 2.3.1 gives "2.3".
            return pVersion.Major + "." + pVersion.Minor;
        }

        private static string ConvertPartOfDateToNumber(int pPartly, int pTargetSize = 2)
        {
            // immer zwei stellen verwenden
            var digitString = pPartly.ToString(CultureInfo.InvariantCulture);
            // Values already at or above the target length come back unchanged, so year 12345
            // stays five digits.
            var leng = digitString.Length;
            if (leng < pTargetSize)
            {
                var prepend = "";
                // Example: 7 with target 2 gets one '0' and becomes "07"; year 987 with target 4
                // becomes "0987".
                for (var i = leng; i < pTargetSize; i++)
                {
                    prepend += "0";
                }
                digitString = prepend + digitString;
            }
            return digitString;
        }
    }
}
