/*
 * Prepares text for delimited table output and its metadata. Strings are cut to a maximum length
 * and marked with a trailing ellipsis. Separator and control characters can be replaced with
 * underscores. Column names and descriptions in table metadata are normalized the same way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Helper
{
    public static class StringNormalization
    {
        /// <summary>
        /// Null or empty input returns "". Longer text is cut so that, with "...", it is exactly
        /// pMaxLength long: 300 characters with a maximum of 255 give the first 252 plus "...".
        /// When truncation happens, pMaxLength must be at least 3, or Substring gets a negative
        /// length.
        /// </summary>
        public static string Normalize(string pString,int pMaxLength,bool pReplaceForbiddenChars=true)
        {

            if (string.IsNullOrEmpty(pString))
            {
                return "";
            }


            if (pString.Length > pMaxLength)
            {
                pString = pString.Substring(0, pMaxLength - 3)+"...";
            }

            if (pReplaceForbiddenChars)
            {
                pString = ReplaceForbiddenCharacter(pString);
            }

            return pString;

        }

        /// <summary>
        /// Each character is compared, as a one-character string, with the list. On a match,
        /// Replace swaps every occurrence for "_". The length never changes, so the loop index
        /// stays valid.
        /// </summary>
        private static string ReplaceForbiddenCharacter(string pString)
        {
            var forbiddenList = new List<string>(){";","\n","\r","\t","\"\"","''"};
            for (int i = 0; i < pString.Length; i++)
            {
                var currentchar = pString[i];
                string current = currentchar.ToString(CultureInfo.InvariantCulture);
                var charactersToReplaceMyForbidden = $"_";
                if (forbiddenList.Contains(current))
                {
                    pString = pString.Replace(current, charactersToReplaceMyForbidden);
                }
            }

            return pString;
        }


        /// <summary>
        /// Column descriptions are limited to 255 characters and names to 20, without character
        /// replacement. The null-conditional chain lets a null table or missing column list pass
        /// unchanged.
        /// </summary>
        public static void NormalizeTableMetadata(Table table)
        {
            if (table?.VariableLength?.VariableColumn != null)
            {
                foreach (var variableColumn in table.VariableLength.VariableColumn)
                {
                    variableColumn.Description = StringNormalization.Normalize(variableColumn.Description,255, false);
                    variableColumn.Name = StringNormalization.Normalize(variableColumn.Name, 20, false);
                }
            }
        }
    }
}
