/*
 * Describes one data table: its location, description, validity, number symbols, row range and
 * variable-length column layout. The helper methods tolerate missing parts and return false, null,
 * 0 or an empty string when VariableLength, its column list or Range is absent, so callers need no
 * null checks of their own. GetLinesToSkip and GetRecordDelimiter turn Range and VariableLength
 * into plain values.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    [System.Serializable]
    public class Table
    {
        public string URL { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Validity Validity { get; set; }

        public string DecimalSymbol { get; set; }

        public string DigitGroupingSymbol { get; set; }

        public Range Range { get; set; }

        public VariableLength VariableLength { get; set; }

        public Table()
        {

        }

        public Table(string pName, string pDescription, string pUrl)
        {
            Name = pName;
            Description = pDescription;
            URL = pUrl;
            // The named constructor presets a comma decimal symbol and a dot grouping symbol, as
            // in 1.234,56, while the parameterless one leaves both null.
            DecimalSymbol = ",";
            DigitGroupingSymbol = ".";
        }

        public bool ColumnDefined(string pName)
        {
            if (VariableLength == null)
            {
                return false;
            }
            if (VariableLength.VariableColumn == null)
            {
                return false;
            }
            // Null entries in the column list are skipped, and the name match is exact and
            // case-sensitive.
            foreach (VariableColumn vaColumn in VariableLength.VariableColumn)
            {
                if (vaColumn != null)
                {
                    if (vaColumn.Name == pName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override string ToString()
        {
            string lResult = "";
            lResult += this.Name;
            if (VariableLength != null)
            {
                // With a layout present, the result is the name, a space, then one "Name:
                // Description" line per column, each ending in a newline.
                lResult += " " + VariableLength?.ToString();
            }
            return lResult;
        }

        public VariableColumn GetColumnByIndex(int pIndex)
        {
            if (VariableLength == null)
            {
                return null;
            }
            if (VariableLength.VariableColumn == null)
            {
                return null;
            }
            // An index at or past Count yields null, so index 3 of a three-column list returns
            // null.
            if (VariableLength.VariableColumn.Count <= pIndex)
            {
                return null;
            }
            return VariableLength.VariableColumn[pIndex];
        }

        public VariableColumn GetColumnByName(string pName)
        {
            if (VariableLength == null)
            {
                return null;
            }
            if (VariableLength.VariableColumn != null)
            {
                // Returns the first column whose name equals pName exactly, or null when no column
                // does.
                foreach (Metadata.DataSet.Media.Table.VariableColumn variableColumn in VariableLength.VariableColumn)
                    if (variableColumn.Name == pName)
                    {
                        return variableColumn;
                    }
            }
            return null;
        }

        public int GetLinesToSkip()
        {
            if (Range == null)
            {
                return 0;
            }
            // From is read as a line count, so "2" gives 2. A null, empty or non-integer From such
            // as "A1" gives 0, because the parse exception is caught.
            if (!string.IsNullOrEmpty(Range.From))
            {
                try
                {
                    return int.Parse(Range.From);
                }
                catch (System.Exception)
                {
                }
            }
            return 0;
        }

        public string GetRecordDelimiter()
        {
            // Without a VariableLength the delimiter is the empty string. Otherwise
            // RecordDelimiter is returned unchanged, and it may itself be null.
            if (VariableLength==null)
            {
                return "";
            }

            return VariableLength.RecordDelimiter;
        }
    }
}
