/*
 * Defines the table metadata classes: Range, Validity, Numeric, AlphaNumeric and Table. Table
 * links URL, naming, number-format symbols and an optional variable-length column layout.
 * ColumnDefined searches that layout by column name.
 */
using System;

namespace Common_Journal.JournalModels.Metadata.DataSet.Media.Table
{
    [Serializable]
    public class Range
    {
        public string From { get; set; }
        public string To { get; set; }
    }

    [Serializable]
    public class Validity
    {
        public Range Range { get; set; }
        public string Format { get; set; }
    }

    public class Numeric
    {
        /// <summary>
        /// Defaults to 0 when never set.
        /// </summary>
        public int Accuracy { get; set; }
    }

    /// <summary>
    /// Has no members. A column shows its data type by having an instance here rather than a null
    /// value.
    /// </summary>
    public class AlphaNumeric
    {
    }

    [Serializable]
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


        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. Declaring the other constructor
        /// removes the implicit one, so this one has to exist.
        /// </summary>
        public Table()
        {
        }

        public Table(string pName, string pDescription, string pUrl)
        {
            Name = pName;
            Description = pDescription;
            URL = pUrl;

            // Both symbols are set together, because the format allows them only as a pair.
            DecimalSymbol = ",";
            DigitGroupingSymbol = ".";
        }

        /// <summary>
        /// Returns true only on an exact, case-sensitive name match. Null columns are skipped, and
        /// a missing layout gives false.
        /// </summary>
        public bool ColumnDefined(string pName)
        {
            if (VariableLength != null && VariableLength.VariableColumn != null)
            {
                foreach (VariableColumn lColumn in VariableLength.VariableColumn)
                {
                    if (lColumn != null && lColumn.Name == pName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
