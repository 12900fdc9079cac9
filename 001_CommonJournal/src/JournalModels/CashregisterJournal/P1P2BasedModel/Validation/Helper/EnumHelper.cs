/*
 * Lists an enum's names as lines of the form "[index] => Name", numbered from 0, for use in
 * validation messages. A null type gives an empty string.
 */
using System;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper
{
    public static class EnumHelper
    {
        public static string GetPossibleValues(Type pEnum)
        {
            if (pEnum == null)
            {
                return "";
            }

            string[] lNames = System.Enum.GetNames(pEnum);
            string lResult = "";
            int lCounter = 0;
            foreach (string lName in lNames)
            {
                // Each entry ends with a newline, so the result lists one name per line, for
                // example "[0] => First".
                lResult += "[" + lCounter + "]" + " => " + lName + "\n";
                lCounter++;
            }
            return lResult;
        }
    }
}
