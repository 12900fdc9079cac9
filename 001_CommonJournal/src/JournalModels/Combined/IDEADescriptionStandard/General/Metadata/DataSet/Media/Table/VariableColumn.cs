/*
 * Describes one column of a variable-length table layout. The typed constructor sets exactly one
 * of Numeric or AlphaNumeric to mark the column's type, and the accuracy goes only into Numeric.
 */
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    [System.Serializable]
    public class VariableColumn
    {
        public VariableColumn()
        {

        }

        public VariableColumn(string pName, string pDescription,
            VariableColumnType pType, int pAccurency = 0, int pMaxLenght = 0)
        {
            Name = pName;
            Description = pDescription;
            // Any VariableColumnType other than Numeric or AlphaNumeric throws
            // ArgumentOutOfRangeException before MaxLength is set.
            switch (pType)
            {
                case VariableColumnType.Numeric:
                    Numeric = new Numeric(pAccurency);
                    break;
                case VariableColumnType.AlphaNumeric:
                    AlphaNumeric = new AlphaNumeric();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(pType), pType, null);
            }
            MaxLength = pMaxLenght;
        }
        public string Name { get; set; }

        public string Description { get; set; }

        public Numeric Numeric { get; set; }

        public AlphaNumeric AlphaNumeric { get; set; }

        /// <summary>
        /// MaxLength is left out of XML serialization, so after an XML round trip it reads back as
        /// 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int MaxLength { get; set; }

        public override string ToString()
        {
            return Name + ": " + Description;
        }
    }
}
