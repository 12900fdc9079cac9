/*
 * Fits strings into a length limit by cutting them and adding "...", and can also replace
 * delimiter, quote and line-break characters with underscores. NormalizeTableMetadata applies this
 * to every variable-length column. Descriptions are cut to 255 characters and names to 20, without
 * character replacement.
 */
using Common_Journal.JournalModels.Metadata.DataSet.Media.Table;
using System.Collections.Generic;
using System.Globalization;

namespace Common_Journal.JournalModels.MD_IDEA.Helper
{
    public static class StringNormalization
    {
        public static string Normalize(string pString, int pMaxLength, bool pReplaceForbiddenChars = true)
        {
            // Null and empty input both come back as an empty string, never null.
            if (string.IsNullOrEmpty(pString))
            {
                return "";
            }

            if (pString.Length > pMaxLength)
            {
                // A 25-character input with pMaxLength 20 keeps 17 characters and adds "...",
                // giving exactly 20. A pMaxLength below 3 gives Substring a negative length and
                // throws ArgumentOutOfRangeException.
                pString = pString.Substring(0, pMaxLength - 3) + "...";
            }

            if (pReplaceForbiddenChars)
            {
                pString = ReplaceForbiddenCharacter(pString);
            }
            
            return pString;
        }

        private static string ReplaceForbiddenCharacter(string pString)
        {
            List<string> lForbiddenChars = new List<string>() {";", "\n", "\r", "\t", "\"", "'" };

            for (int i = 0; i <  pString.Length; i++)
            {
                char lChar = pString[i];
                string lS = lChar.ToString(CultureInfo.InvariantCulture);

                if (lForbiddenChars.Contains(lS))
                {
                    // Replace swaps every copy of the character at once. The result keeps the same
                    // length and "_" is not in the list, so the loop index stays valid.
                    pString = pString.Replace(lS, "_");
                }
            }

            return pString;
        }

        public static void NormalizeTableMetadata(Common_Journal.JournalModels.Metadata.DataSet.Media.Table.Table table)
        {
            if (table != null && table.VariableLength != null && table.VariableLength.VariableColumn != null)
            {
                foreach (VariableColumn column in table.VariableLength.VariableColumn)
                {
                    column.Description = Normalize(column.Description, 255, false);
                    column.Name = Normalize(column.Name, 20, false);
                }
            }
        }
    }
}
