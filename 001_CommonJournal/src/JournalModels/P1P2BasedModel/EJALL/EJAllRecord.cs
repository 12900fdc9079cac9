/*
 * Reads an EJALL record's receipt number from field 2 and its timestamp from field 0 (yyyyMMdd)
 * and field 1 (HHmm), the same layout EJAllFile's index scan assumes.
 */
using System;
using System.Globalization;
using Common_Journal.JournalModels.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL
{
    public class EJAllRecord : P1P2BasedRecord
    {
       
        /// <summary>
        /// The conversion of the field is left to RecordContent.GetContentAsLong.
        /// </summary>
        public override long GetReceiptNumber()
        {
            return Content.GetContentAsLong(2);
        }

        /// <summary>
        /// Missing content, a short field or an unparsable value gives DateTime.MinValue instead of
        /// an exception. Seconds are always zero, and only the first two characters of each time
        /// part are read.
        /// </summary>
        public override DateTime GetDate()
        {
            try
            {
                var tDateMin = DateTime.MinValue;
                if (Content == null) return tDateMin;
                try
                {
                    //Date
                    var tDateStr = Content.GetContentAsString(0);
                    var tYearStr = tDateStr.Substring(0, 4);
                    var tMonthStr = tDateStr.Substring(4, 2);
                    var tDayStr = tDateStr.Substring(6, 2);

                    //Time
                    var tTimeStr = Content.GetContentAsString(1);
                    var tHourStr = tTimeStr.Substring(0, 2);
                    var tMinStr = tTimeStr.Substring(2, 2);

                    // Builds "dd.MM.yyyy HH:mm" and parses it with that exact format,
                    // e.g. "15.01.2024 09:30".
                    var tFullDateStr = tDayStr + "." + tMonthStr + "." + tYearStr + " " + tHourStr + ":" + tMinStr;
                    return DateTime.ParseExact(tFullDateStr, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return tDateMin;
                }
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }
    }
}
