/*
 * Puts a cash register model name in front of a serial number, with the model given either as an
 * ECRModel or as text to convert, unless the serial already contains a model name.
 */
using System;
using System.Linq;
using System.Text;
using Common_Journal.General.Enumerals;

namespace Common_Journal.Helper
{
    public static class SerialNumberHelper
    {
        public static string AddModelPrefixToSerialNumberIfNotExist(string pSerial, string pModelAsString)
        {
            ECRModel objModel = Common_Journal.Helper.Converter.CashregisterModelString2CashregisterModelConverter.Convert(pModelAsString);

            return SerialNumberHelper.AddModelPrefixToSerialNumberIfNotExist(pSerial, objModel);
        }

        public static string AddModelPrefixToSerialNumberIfNotExist(string pSerial, ECRModel pCashregisterModel)
        {
            if (ContainsPrefix(pSerial) == false)
                return pCashregisterModel.ToString() + pSerial;
            else
                return pSerial;
        }

        public static bool ContainsPrefix(string pSerial)
        {
            // A null or empty serial counts as having no prefix, so it receives the model name.
            if (string.IsNullOrEmpty(pSerial)) { return false; }

            foreach (var val in Enum.GetValues(typeof(ECRModel)))
            {
                string val2Cmp = val.ToString();

                // Any enum name found anywhere in the serial counts, not only at its start, and
                // the match is case-sensitive.
                if (pSerial.Contains(val2Cmp) == true)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
