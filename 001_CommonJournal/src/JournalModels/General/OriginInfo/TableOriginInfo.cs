
/*
 * Locates a value by table name, row and column, and renders only the parts that are set.
 */
namespace Common_Journal.JournalModels.General.OriginInfo
{
    public class TableOriginInfo
    {

        public long Row { get; set; }
        public int Column { get; set; }
        public string Name { get; set; }

        public TableOriginInfo(string pTableName, long pRowNumber, int pColumnNumber = 0)
        {
            this.Name = pTableName;
            this.Row = pRowNumber;
            this.Column = pColumnNumber;
        }

        public TableOriginInfo() : this("unknown", 0, 0)
        {
        }

        public override string ToString()
        {
            string str = "";
            // Each part is shown only when set. ("Sales", 5) prints "Table: Sales" followed by
            // "Row: 5" on a new line. The default instance prints "Table: unknown", because its
            // row and column are 0.
            if (string.IsNullOrEmpty(this.Name) == false)
            {
                str += "Table: " + Name;
            }
            if (Row > 0)
            {
                str += "\nRow: " + Row;
            }
            if (Column > 0)
            {
                str += "\nColumn: " + Column;
            }
            return str;
        }
    }
}
