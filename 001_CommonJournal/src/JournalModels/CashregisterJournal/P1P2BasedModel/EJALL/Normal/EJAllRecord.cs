/*
 * Reads the receipt number and timestamp back from the content fields that EJAllFile.Interpret
 * stores in tab order: field 0 is the date, field 1 the time and field 2 the receipt number.
 */
using System;
using System.Globalization;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal
{
    public class EJAllRecord : P1P2BasedRecord
    {
        public override long GetReceiptNumber()
        {
            if (Content != null)
            {
                // Field 2 is read as a long. Without any content the result is 0.
                return Content.GetContentAsLong(2);
            }
            return 0;
        }

        /// <summary>
        /// Characters 0-3 of field 0 give the year, 4-5 the month and 6-7 the day. Characters 0-1
        /// of field 1 give the hour and 2-3 the minute. A missing date or time gives
        /// DateTime.MinValue, as does any Substring or parse failure, whose message is written to
        /// the console first.
        /// </summary>
        public override DateTime GetDate()
        {
            try
            {
                DateTime lRet = DateTime.MinValue;
                if (Content == null)
                {
                    return lRet;
                }

                try
                {
                    String tmpDateString = Content.GetContentAsString(0);
                    if (string.IsNullOrEmpty(tmpDateString) == false)
                    {
                        String tmpYear = tmpDateString.Substring(0, 4);
                        String tmpMonth = tmpDateString.Substring(4, 2);
                        String tmpDay = tmpDateString.Substring(6, 2);
                        String tmpTimeString = Content.GetContentAsString(1);
                        if (string.IsNullOrEmpty(tmpTimeString) == false)
                        {
                            String tmpHour = tmpTimeString.Substring(0, 2);
                            String tmpMinute = tmpTimeString.Substring(2, 2);
                            // The parts are rebuilt as day.month.year hour:minute and parsed with
                            // the invariant culture, so an out-of-range month or hour also ends in
                            // MinValue.
                            return DateTime.ParseExact(tmpDay + "." + tmpMonth + "." + tmpYear + " " + tmpHour + ":" + tmpMinute, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
                        }
                    }
                    return lRet;
                }
                catch (Exception pEx)
                {
                    Console.WriteLine(pEx.Message);
                    return lRet;
                }
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        public EJAllRecord(P1P2BasedRecordList pOwner) : base()
        {
        }
    }
}
