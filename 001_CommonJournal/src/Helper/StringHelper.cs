/*
 * String utilities: reverse a string, cut it into blocks of a fixed length, and keep only its
 * numeric characters.
 */
using System;
using System.Linq;

namespace Common_Journal.Helper
{
    public static class StringHelper
    {
        public static string ReverseString(string pString)
        {
            if (pString == null) { return null; }

            Char[] charArray = pString.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        public static string[] SplitString(string pString, int pBlockLength)
        {
            string[] parts = new string[0];
            if (string.IsNullOrEmpty(pString)) { return parts; }

            // round Up the length of the destination array
            parts = new string[(int)Math.Ceiling(Double.Parse(pString.Length.ToString()) / Double.Parse(pBlockLength.ToString()))];
            string temp = "";
            int i = 0;
            for (int x = 0; x < pString.Length; x++)
            {
                if ((x % pBlockLength) == 0 && x != 0)
                {
                    parts[i] = temp;
                    temp = "";
                    i++;
                }

                temp = temp + pString[x];
            }

            parts[parts.Length - 1] = temp;

            return parts;
        }

        public static string FilterNumbers(string value)
        {
            string retString = "";

            // Char.IsNumber also accepts Unicode numeric characters beyond 0 to 9, such as
            // superscript digits, and a null value throws here.
            foreach (char character in value)
            {
                if (Char.IsNumber(character))
                {
                    retString += character;
                }
            }

            return retString;
        }
    }
}
