/*
 * Holds all positions of receipts as one table of the data model, named "Data_Receipt_Position"
 * for the base table class. Rows live in a lazily created PositionRowList, and Add numbers each
 * appended row with the next 1-based key. Add(PositionRowList, long) first stamps the owning
 * receipt's key on each row and rejects key 0, and GetPositionsByReceiptRow reads that key back to
 * collect one receipt's positions. The remaining overrides give the base table its date range,
 * visible columns, row count and CSV text.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General;
using Common_Journal.JournalModels.Tables.Receipt;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common_Journal.JournalModels.Tables.Position
{
    /// <summary>
    /// EvvaVex Tabelle für die Positionen einer Transkation
    /// </summary>
    public class ReceiptPositionTable : AMDIdeaTable
    {
        private PositionRowList mRows;

        public ReceiptPositionTable(EVVAVEXDataModel pEVVAVEXDataModel)
            :base("Data_Receipt_Position", "Detailtabelle einer Transktion mit Positionen", pEVVAVEXDataModel)
        {
        }

        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            // Visible columns come from the first row only; an empty table or a null first row
            // gives null, which ColumnExists treats as no columns.
            if (Rows == null || Rows.Count < 1)
            {
                return null;
            }

            PositionRow receiptTaxRow = Rows[0];

            if (receiptTaxRow == null)
            {
                return null;
            }

            return receiptTaxRow.GetAllVisiblyColumns();
        }

        public override DateTime GetStartDate()
        {
            DateTime dateTime = DateTime.MinValue;
            // Earliest timestamp after sorting a copy of the rows; DateTime.MinValue when the
            // table is empty.
            List<PositionRow> rows = Rows.OrderBy(x => x.DateTime).ToList();

            if (rows.Count > 0)
            {
                dateTime = rows[0].DateTime;
            }

            return dateTime;
        }

        protected override string SerializeToCSVString()
        {
            try
            {
                // First tries CsvSerializer.SerializeToCsv over the rows; if that throws for any
                // reason, the list is serialized with SerializeToString instead and the first
                // exception is dropped.
                return CsvSerializer.SerializeToCsv<PositionRow>(this.Rows);
            }
            catch (System.Exception)
            {
                try
                {
                    return CsvSerializer.SerializeToString<PositionRowList>(this.Rows);
                }
                catch (System.Exception)
                {
                    // A failure of the fallback too is passed up with its stack trace intact.
                    throw;
                }
            }
        }

        public override DateTime GetEndDate()
        {
            DateTime dateTime = DateTime.MinValue;
            // Latest timestamp after sorting a copy in descending order; DateTime.MinValue when
            // the table is empty.
            List<PositionRow> rows = Rows.OrderByDescending(x => x.DateTime).ToList();

            if (rows.Count > 0)
            {
                dateTime = rows[0].DateTime;
            }

            return dateTime;
        }

        public override bool ColumnExists(string pName)
        {
            List<PropertyInfo> rows = GetAllVisibleColumns();
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    if (row != null && row.Name == pName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override int GetRowCount()
        {
            int count = 0;
            if (Rows != null)
            {
                count = Rows.Count;
            }
            return count;
        }

        protected long GetNextRowID()
        {
            // The next key is the row count plus one, so a table with 5 rows numbers the next row
            // 6; keys stay distinct only while rows are only appended through Add.
            return Rows.Count + 1;
        }


        public PositionRowList Rows
        {
            get
            {
                // Lazily created, so reads never return null; assigning null makes the next read
                // start a new empty list.
                if (mRows == null)
                {
                    mRows = new PositionRowList();
                }
                return mRows;
            }
            set
            {
                mRows = value;
            }
        }


        /// <summary>
        /// Fügt eine PositionsRow an die Table an.
        /// </summary>
        /// <param name="pPositionRow"></param>
        public void Add(PositionRow pPositionRow)
        {
            // Any existing PkID is overwritten and the row object itself is stored, not a copy;
            // pPositionRow is not null-checked, so null throws here.
            pPositionRow.PkID = GetNextRowID();
            this.Rows.Add(pPositionRow);
        }

        public void AddRows(List<PositionRow> pRows)
        {
            if (pRows != null)
            {
                foreach (var row in pRows)
                {
                    // Each row goes through Add and is renumbered; a null entry throws partway,
                    // leaving the rows before it already added.
                    Add(row);
                }
            }
        }

        /// <summary>
        /// Fügt eine PositionsRow an die Table an.
        /// </summary>
        /// <param name="pPositionRows"></param>
        /// <param name="pPkID"></param>
        public void Add(PositionRowList pPositionRows, long pPkID)
        {
            if (pPositionRows == null)
            {
                throw new ArgumentNullException("pPositionRows");
            }

            foreach (PositionRow row in pPositionRows)
            {
                if (row != null)
                {
                    // The receipt key is written before the check, so passing 0 stamps 0 on the
                    // first non-null row and then throws DataModellException with
                    // NoReceiptRelation before any row is added.
                    row.FkReceiptID = pPkID;
                    if (row.FkReceiptID == 0)
                    {
                        throw new Common_Journal.JournalModels.Exception.DataModellException(row, Common_Journal.JournalModels.Exception.DataModelExceptionTypes.NoReceiptRelation);
                    }
                    this.Add(row);
                }
            }
        }

        /// <summary>
        /// Gibt eine Liste von Positionen anhand des Receipt Rows zurück.
        /// </summary>
        /// <param name="pReceiptRow"></param>
        /// <returns></returns>
        public List<PositionRow> GetPositionsByReceiptRow(ReceiptRow pReceiptRow)
        {
            if(pReceiptRow == null)
            {
                throw new ArgumentNullException("pReceiptRow");
            }

            List<PositionRow> posRows = new List<PositionRow>();

            if(Rows != null)
            {
                foreach (var row in Rows)
                {
                    // Matches FkReceiptID against the receipt's PkID; when nothing matches, the
                    // result is an empty list.
                    if(row != null && row.FkReceiptID == pReceiptRow.PkID)
                    {
                        posRows.Add(row);
                    }
                }
            }

            return posRows;
        }
    }
}
