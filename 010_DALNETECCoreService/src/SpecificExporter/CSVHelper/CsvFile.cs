/*
 * Writes a semicolon-separated file line by line. The constructor appends the header row at once,
 * and each AppendLine appends one escaped record of exactly as many values as there are headers.
 */
namespace DALNETEC_Core.Service.SpecificExporter.CSVHelper
{
    using MiriRex.Helper;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class CsvFile
    {
        private const string COLUMN_DELIMITER = ";";
        private const string RECORD_DELIMITER = "\n";
        private string FileName { get; set; }
        private List<string> ColumnHeader { get; set; }

        /// <summary>
        /// Nothing in this class empties the file first, so the header goes through
        /// FileHelper.Append after any content already in pFilename.
        /// </summary>
        public CsvFile(string pFilename, List<String> pColumnHeader)
        {
            FileName = pFilename;
            ColumnHeader = pColumnHeader;
            WriteColumnHeader();
        }

        private void WriteColumnHeader()
        {
            string col_header = ListToLine(ColumnHeader);
            AddLine(col_header);
        }

        public void AppendLine(List<string> pLineValues)
        {
            if (pLineValues.Count != ColumnHeader.Count)
            {
                throw new ArgumentException("Valuecount do not match headercount");
            }
            var line = ListToLine(pLineValues);
            AddLine(line);
        }

        private void AddLine(string pLine)
        {
            FileHelper.Append(FileName, pLine);
        }

        /// <summary>
        /// Joins values with ';' and adds '\n' after the value whose position equals the header
        /// count. With two headers, the values x;y and z give the quoted "x;y", then ;z, then a
        /// newline.
        /// </summary>
        private string ListToLine(IEnumerable<string> pLine)
        {
            var retLine = "";

            int col_count = 0;
            foreach (var val in pLine)
            {
                col_count++;
                retLine += EscapeValue(val);

                if (ColumnHeader.Count == col_count)
                {
                    retLine += RECORD_DELIMITER;
                }
                else
                {
                    retLine += COLUMN_DELIMITER;
                }
            }
            return retLine;
        }

        /// <summary>
        /// A value holding ';', a line break or a quote is wrapped in quotes, with inner quotes
        /// doubled: a"b becomes "a""b". A null value comes back as null and adds nothing to the
        /// line.
        /// </summary>
        private static string EscapeValue(string pValue)
        {
            if (pValue == null)
            {
                return pValue;
            }
            if (pValue.Contains(COLUMN_DELIMITER) || pValue.Contains("\n") || pValue.Contains("\r") || pValue.Contains("\""))
            {
                return "\"" + pValue.Replace("\"", "\"\"") + "\"";
            }
            return pValue;
        }

        public FileInfo GetAsFileInfo()
        {
            return new FileInfo(FileName);
        }
    }
}
