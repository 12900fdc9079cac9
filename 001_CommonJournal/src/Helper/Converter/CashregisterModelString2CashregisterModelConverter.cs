/*
 * Maps a cash register model name to ECRModel. Null or empty gives Unknown, three fixed names map
 * to set members, and any other text is parsed as a member name.
 */
using Common_Journal.General.Enumerals;
using System;

namespace Common_Journal.Helper.Converter
{

    public static class CashregisterModelString2CashregisterModelConverter
    {
        public static ECRModel Convert(string pString)
        {
            if (string.IsNullOrEmpty(pString))
            {
                return ECRModel.Unknown;
            }

            ECRModel lRes;
            if (pString == "NR-500")
                lRes = ECRModel.NR5x;
            else if (pString == "NR-400")
                lRes = ECRModel.NR420;
            else if (pString == "ER-900")
                lRes = ECRModel.ER900;
            else
            {
                try
                {
                    // Enum.Parse is case-sensitive and also accepts numeric text; any failure
                    // falls to the catch and gives Unknown.
                    lRes = (ECRModel)Enum.Parse(typeof(ECRModel), pString);
                }
                catch (Exception)
                {
                    lRes = ECRModel.Unknown;
                }
            }
            return lRes;
        }
    }
}
