/*
 * Static string helpers: one reverses a string character by character, the other cuts a string
 * into fixed-length blocks and logs any failure before rethrowing it.
 */
using log4net;
using System;
using System.Reflection;

// ReSharper disable once CheckNamespace
namespace MiriRex.Helper
{
    public static class StringHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string ReverseString(string pString)
        {
            if (pString == null) return null;

            char[] temp = pString.ToCharArray();
            Array.Reverse(temp);
            return new string(temp);
        }

        public static string[] SplitString(string pString, int pBlockLength)
        {
            try
            {
                // One slot per block, rounded up: a length of 7 with block length 3 gives
                // ceil(7/3) = 3 slots, and an empty string gives an empty array.
                string[] temp = new string[(int)Math.Ceiling(double.Parse(pString.Length.ToString()) / double.Parse(pBlockLength.ToString()))];
                string tempString = "";
                int tempListPos = 0;

                for (int i = 0; i < pString.Length; i++)
                {
                    // A block is stored only when the next one begins, and i != 0 keeps an empty
                    // block out of slot zero.
                    if (i % pBlockLength == 0 && i != 0)
                    {
                        temp[tempListPos] = tempString;
                        tempString = "";
                        tempListPos++;
                    }
                    tempString += pString[i].ToString();
                }
                // After the loop the last, possibly shorter block is still pending, e.g. "g" for
                // "abcdefg" with block length 3, so it fills the final slot.
                if (temp.Length > 0) temp[temp.Length - 1] = tempString;
                return temp;
            }
            catch (Exception ex)
            {
                Log.Error("splitting string failed", ex);
                throw;
            }
        }
    }
}
