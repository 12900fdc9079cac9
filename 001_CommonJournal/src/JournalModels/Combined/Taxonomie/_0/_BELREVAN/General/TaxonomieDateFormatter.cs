using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General
{
    public static class TaxonomieDateFormatter
    {
        /// <summary>
        /// Builds the timestamp by hand, without zero padding: 5 March 09:07:03 becomes
        /// "2024-3-5T9:7:3". Substring(0,5) of an offset such as "01:00:00" gives "01:00"; the
        /// sign follows the offset.
        /// </summary>
        public static string DateToString(DateTime pDate)
        {
            var lOffset = TimeZone.CurrentTimeZone.GetUtcOffset(pDate);
            return pDate.Year.ToString() + "-"
                + pDate.Month.ToString() + "-"
                + pDate.Day.ToString() + "T"
                + pDate.Hour.ToString() + ":"
                + pDate.Minute.ToString() + ":"
                + pDate.Second.ToString() + (lOffset < TimeSpan.Zero ? "-" : "+")
                + lOffset.Duration().ToString().Substring(0,5);
        }
    }
}
