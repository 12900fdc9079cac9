/*
 * Converts journal text fields (dates, times and receipt numbers) into typed values, and formats
 * byte counts and percentages for display. Date parsing reads the date from fixed character
 * positions, and the positions depend on the journal mode. Zero fields fall back to defaults, and
 * a date that cannot exist becomes DateTime.MinValue. The receipt number parser returns 0 instead
 * of throwing, using IsFullyNumeric as a first filter. The methods are static and share no state.
 */
using Common_Journal.Helper.TSERepair;
using System;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper
{
    public static class ConvertHelper
    {
        //************************************************************************

        /// <summary>
        /// Transorms a date to its dateTime representation
        /// </summary>
        /// <param name="pMode"></param>
        /// <param name="pDateAsString"></param>
        /// <param name="pTimeAsString"></param>
        /// <returns></returns>
        public static DateTime DateString2DateTime(JournalMode pMode, string pDateAsString, string pTimeAsString = "")
        {
            //here go with fixed positions!!! in EJALL date is delivered in reversed order -->
            //YMD =  Year2000 Month Day
            //be carefull for code. The version with exact char position is faster in transformation (hint)

            if (string.IsNullOrEmpty(pDateAsString))
            {
                // An empty date string is refused outright; every later Substring call relies on
                // there being text to slice.
                throw new ArgumentNullException();
            }

            if (pMode == JournalMode.EJALL)
            {
                // EJALL dates are accepted only as exactly eight characters, so each of the
                // fixed-width slices below fits; any other length yields MinValue without parsing.
                if (pDateAsString.Length != 8)
                {
                    return DateTime.MinValue;
                }
            }

            // Default layout is YYYYMMDD: year at 0 for four characters, month at 4 and day at 6
            // for two characters each.
            int lDatePositionYear = 0;
            int lDatePositionMonth = 4;
            int lDatePositionDay = 6;

            if (pMode == JournalMode.IXNOVIK)
            {
                // IXNOVIK uses DDMMYYYY: day in the first two characters, month in the next two,
                // year in the last four.
                lDatePositionYear = 4;
                lDatePositionMonth = 2;
                lDatePositionDay = 0;
            }

            string lDateYear = pDateAsString.Substring(lDatePositionYear, 4);
            if (string.IsNullOrEmpty(lDateYear))
                lDateYear = "2000";

            string lDateMonth = pDateAsString.Substring(lDatePositionMonth, 2);
            if (string.IsNullOrEmpty(lDateMonth))
                lDateMonth = "1";

            string lDateDay = pDateAsString.Substring(lDatePositionDay, 2);
            if (string.IsNullOrEmpty(lDateDay))
                lDateDay = "1";

            // A zero field is replaced by a default (year 2000, month 1, day 1), so an all-zero
            // date still builds a valid DateTime. Non-digit text makes int.Parse throw here,
            // outside the try below.
            int lYear = int.Parse(lDateYear);
            if (lYear == 0)
                lYear = 2000;

            int lMonth = int.Parse(lDateMonth);
            if (lMonth == 0)
                lMonth = 1;

            int lDay = int.Parse(lDateDay);
            if (lDay == 0)
                lDay = 1;

            int lHour = 0;
            int lMinute = 0;

            // Time is applied only as exactly four characters, read as HHMM. Otherwise the result
            // is midnight, and seconds are always 0.
            if (!string.IsNullOrEmpty(pTimeAsString) && pTimeAsString.Length == 4)
            {
                lHour = int.Parse(pTimeAsString.Substring(0, 2));
                lMinute = int.Parse(pTimeAsString.Substring(2, 2));
            }

            try
            {
                // Out-of-range values, such as month 13 or day 31 in a 30-day month, make the
                // constructor throw, and the method then returns MinValue.
                return new DateTime(lYear, lMonth, lDay, lHour, lMinute, 0);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        //************************************************************************

        public static long ReceiptNumberString2Number(string pAsString)
        {
            // Returns 0 for input containing a letter. It also returns 0 when long.Parse fails on
            // the remaining input, such as null, empty, punctuation or a value beyond the long
            // range.
            long lResult = 0;
            try
            {
                if (IsFullyNumeric(pAsString))
                {
                    lResult = long.Parse(pAsString);
                }
            }
            catch (Exception)
            {
            }
            return lResult;
        }

        //************************************************************************

        /// <summary>
        /// Provides a method to determine, if a string only contains digits or contains digits and chars --> not convertable
        /// </summary>
        /// <param name="pAsString"></param>
        /// <returns></returns>
        private static bool IsFullyNumeric(string pAsString)
        {
            // Only letters reject the string; digits, signs, spaces and punctuation all pass, and
            // null or empty counts as numeric.
            if (!string.IsNullOrEmpty(pAsString))
            {
                foreach (char lChar in pAsString)
                {
                    if (char.IsLetter(lChar))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        //************************************************************************

        /// <summary>
        /// Provides a method to transform the fileSize in bytes into human redable representation
        /// </summary>
        /// <param name="pSizeBytes"></param>
        /// <returns></returns>
        public static string FileSizeToString(long pSizeBytes)
        {
            string[] SizeSuffixes = { "B", "KB", "MB", "GB", "TB" };
            double lSizeResult = pSizeBytes;

            int lCounter = 0;
            // Divides by 1024 until the value drops below 1024 or the TB suffix is reached. For
            // example, 1536 gives 1.5 with suffix KB.
            while (lSizeResult >= 1024 && lCounter < (SizeSuffixes.Length - 1))
            {
                lCounter++;
                lSizeResult /= 1024;
            }
            // The 0.## format shows at most two decimals and drops trailing zeros, using the
            // current culture's decimal separator, so 1536 prints as "1.5 KB".
            return String.Format("{0:0.##} {1}", lSizeResult, SizeSuffixes[lCounter]);
        }

        //************************************************************************

        public static int GetPercentage(int pCurrent, int pTotal)
        {
            // Decimal division keeps the fraction, and the int cast truncates toward zero, so 1 of
            // 3 gives 33. A pTotal of 0 makes the decimal division throw.
            return (int)(((decimal)pCurrent / (decimal)pTotal) * 100);
        }

        //************************************************************************
    }
}
