/*
 * Builds a three-part version from version text. Digits before the first punctuation mark form the
 * first part, all later digits are joined into the last part, and the middle is always 0. "V1.23"
 * gives "1.0.23", "1.2.3" also gives "1.0.23", and null or empty gives "0.0.0".
 */
namespace Common_Journal.Helper.Converter
{
    public static class Sam4sVersionString2SoftwareVersionConverter
    {
        public static string Convert(string pAsString)
        {
            string lMajor = "";
            string lMinor = "";
            bool lDetectMinorVersion = false;

            if (string.IsNullOrEmpty(pAsString))
                return "0.0.0";

            foreach (var lChar in pAsString)
            {
                if (char.IsDigit(lChar))
                {
                    if (!lDetectMinorVersion)
                        lMajor += lChar.ToString();
                    else
                        lMinor += lChar.ToString();
                }
                else if (char.IsPunctuation(lChar))
                {
                    lDetectMinorVersion = true;
                }
            }

            return lMajor + ".0." + lMinor;
        }
    }
}
