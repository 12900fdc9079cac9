/*
 * Turns a timestamp into a short German phrase for how long ago it was, using only the largest
 * nonzero unit of the gap to DateTime.Now.
 */
using System;

namespace Common_Journal.Helper
{
    public static class DateHelper
    {
        public static string GetSpanFromNowAsString(DateTime pDate)
        {
            string ret = "";

            DateTime dt = pDate;
            TimeSpan ts = DateTime.Now - dt;
            // Checks go from days down. A gap of 1 day 5 hours gives "Vor 1 Tag", 90 minutes gives
            // "Vor 1 Stunde", and under a minute gives "Gerade eben". If no branch matches, ret
            // stays the empty string.
            if (ts.Days > 0)
            {
                string calcUnit = "Tagen";
                if (ts.Days == 1) { calcUnit = "Tag"; }
                ret = "Vor " + ts.Days.ToString() + " " + calcUnit;
            }
            else if (ts.Hours > 0)
            {
                string calcUnit = "Stunden";
                if (ts.Hours == 1) { calcUnit = "Stunde"; }
                ret = "Vor " + ts.Hours.ToString() + " " + calcUnit;
            }
            else if (ts.Minutes > 0)
            {
                string calcUnit = "Minuten";
                if (ts.Minutes == 1) { calcUnit = "Minute"; }
                ret = "Vor " + ts.Minutes.ToString() + " " + calcUnit;
            }
            else if (ts.Seconds >= 0)
            {
                ret = "Gerade eben";
            }


            return ret;
        }
    }
}
