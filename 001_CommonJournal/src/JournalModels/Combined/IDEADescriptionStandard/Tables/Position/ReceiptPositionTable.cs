/*
 * Holds every receipt position as one export table, with a lazily created Rows list, keys from the
 * running count and a date range from the row timestamps. Add assigns each row PkID as the count
 * plus one. The list overload also stamps the receipt key and rejects 0. GetPositionsByReceiptRow
 * reads the rows back per receipt. CSV output falls back from row-wise CSV to serializing the
 * whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using ServiceStack.Text;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Exceptions;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position
{
    public class ReceiptPositionTable : AMDIdeaTable
    {
        private PositionRowList mRows;

        public ReceiptPositionTable(EVVAVEXDataModel pEVVAVEXDataModel)
            : base("Data_Receipt_Position", "Detailtabelle einer Transktion mit Positionen", pEVVAVEXDataModel)
        {
        }

        public override List<System.Reflection.PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(PositionRow), true);
        }

        /// <summary>
        /// An empty table yields DateTime.MinValue; otherwise the earliest row timestamp is
        /// returned.
        /// </summary>
        public override DateTime GetStartDate()
        {
            DateTime result = DateTime.MinValue;
            List<PositionRow> lst = Rows.OrderBy(x => x.DateTime).ToList();
            if (lst.Count > 0)
                result = lst[0].DateTime;
            return result;
        }

        /// <summary>
        /// Tries ServiceStack's row-wise CSV first. If that throws, it serializes the whole list
        /// with SerializeToString, and an error there is rethrown unchanged.
        /// </summary>
        protected override string SerializeToCSVString()
        {
            try
            {
                return CsvSerializer.SerializeToCsv<PositionRow>(Rows);
            }
            catch (System.Exception)
            {
                try
                {
                    return CsvSerializer.SerializeToString<PositionRowList>(Rows);
                }
                catch (System.Exception)
                {
                    throw;
                }
            }
        }

        public override DateTime GetEndDate()
        {
            DateTime result = DateTime.MinValue;
            List<PositionRow> lst = Rows.OrderByDescending(x => x.DateTime).ToList();
            if (lst.Count > 0)
                result = lst[0].DateTime;
            return result;
        }

        public override int GetRowCount()
        {
            int result = 0;
            if (Rows != null)
                result = Rows.Count;
            return result;
        }

        /// <summary>
        /// With 7 rows the next key is 8; keys derive from the count, not from the keys already
        /// present.
        /// </summary>
        protected long GetNextRowID()
        {
            return Rows.Count + 1;
        }

        public PositionRowList Rows
        {
            get
            {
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
        /// Overwrites any PkID the row had and leaves FkReceiptID as it is.
        /// </summary>
        public void Add(PositionRow pPositionRow)
        {
            pPositionRow.PkID = GetNextRowID();
            Rows.Add(pPositionRow);
        }

        /// <summary>
        /// The rows keep their FkReceiptID here; only their keys are assigned.
        /// </summary>
        public void AddRows(List<PositionRow> pRows)
        {
            if (pRows != null)
            {
                foreach (PositionRow row in pRows)
                {
                    Add(row);
                }
            }
        }

        public void Add(PositionRowList pPositionRows, long pPkID)
        {
            if (pPositionRows == null)
                throw new ArgumentNullException(nameof(pPositionRows));

            foreach (var item in pPositionRows)
            {
                if (item != null)
                {
                    // The key is stamped before the check. With pPkID 0, the first non-null item
                    // throws DataModellException before anything is added, yet that item already
                    // holds 0.
                    item.FkReceiptID = pPkID;
                    if (item.FkReceiptID == 0)
                    {
                        throw new DataModellException(item, DataModelExceptionTypes.NoReceiptRelation);
                    }
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Matches FkReceiptID against the receipt row's PkID; no match gives an empty list.
        /// </summary>
        public List<PositionRow> GetPositionsByReceiptRow(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
                throw new ArgumentNullException(nameof(pReceiptRow));

            List<PositionRow> result = new List<PositionRow>();
            if (Rows != null)
                foreach (PositionRow item in Rows)
                {
                    if (item != null && item.FkReceiptID == pReceiptRow.PkID)
                        result.Add(item);
                }
            return result;
        }
    }
}
