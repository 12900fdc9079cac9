/*
 * Stores every tax row of the data model in one flat list and links each row to its receipt
 * through FkReceiptID and to its source through TaxRowOriginType. Receipts feed it through
 * AddReceiptTotalTaxes, AddChargeDiscountAmounts and AddPositionTaxes. These stamp the receipt key
 * and type and then pass each row to Add(TaxRow), which assigns the primary key. Queries select
 * rows by key, receipt or type, and GetTotalTurnoverPerTaxrate folds the selected rows into one
 * total per rate in a separate TaxRowList. The table also gives the base class its date range, row
 * count, exportable columns and CSV text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using ServiceStack.Text;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes
{
    /// <summary>
    /// A Information Rows list for the bill
    /// </summary>
    public class TaxesTable : AMDIdeaTable
    {
        private const bool FILTER_ZERO_VALUES = false;

        private TaxRowList mRows;
        /// <summary>
        /// Created on first read, so the getter never returns null and callers can add rows without
        /// checking.
        /// </summary>
        public TaxRowList Rows {
            get {
                if (mRows == null) {
                    mRows = new TaxRowList();
                }
                return mRows;
            }
            set {
                mRows = value;
            }
        }

        /// <summary>
        /// Passes the table name and a description text to the base table together with the owning
        /// model.
        /// </summary>
        public TaxesTable(EVVAVEXDataModel pEVVAVEXDataModel) : base("Data_Receipt_Taxes", "Detail-Tabelle über Steuerwerte nach Steuersätzen. Auch werden hier erwartete Werte der Berichte dargestellt", pEVVAVEXDataModel) { }

        /// <summary>
        /// Each row goes through Add(TaxRow) and gets a primary key, but its receipt key and Type
        /// stay as already set on the row; a null list adds nothing.
        /// </summary>
        public void AddRange(List<TaxRow> pRows) {
            if (pRows != null) {
                foreach (var tTaxRow in pRows) {
                    Add(tTaxRow);
                }
            }
        }


        /// <summary>
        /// Rejects a null list and a receipt key of 0 before touching any row. Each non-null row is
        /// changed in place, so the caller's objects end up in the table carrying the new receipt
        /// key, type and primary key.
        /// </summary>
        public void Add(List<TaxRow> pPositionTaxes, long pReceiptID, TaxRowOriginType pType) {
            if (pPositionTaxes == null) {
                throw new ArgumentNullException("pPositionTaxes");
            }
            if (pReceiptID == 0) {
                throw new System.Exception("Taxrow has to have a relation to a receipt");
            }
            foreach (TaxRow tRow in pPositionTaxes) {
                if (tRow != null) {
                    tRow.FkReceiptID = pReceiptID;
                    tRow.Type = pType;
                    Add(tRow);
                }
            }
        }

        /// <summary>
        /// Sums the tax rows of taxable positions into one row per rate. Positions without a
        /// TaxRow, or rejected by PositionRowIsTaxable, add nothing. The result is a new list, and
        /// the positions' own rows are not modified.
        /// </summary>
        private TaxRowList AggregateTaxesFromPositions(PositionRowList pPositions)
        {
            TaxRowList tReturn = new TaxRowList();
            if (pPositions != null)
            {
                foreach (PositionRow tPos in pPositions)
                {
                    if (tPos != null && IDEAValidationHelper.PositionRowIsTaxable(tPos))
                    {
                        TaxRow tTax = tPos.TaxRow;
                        if (tTax != null)
                        {
                            tReturn.AggregateToExistingOrAdd(tTax);
                        }
                    }
                }
            }
            return tReturn;
        }

        /// <summary>
        /// ALWAYS: also Calculates and stores turnover of taxrates aggergated from all positions to this receipt
        /// 
        /// </summary>
        /// <param name="pReceiptRow"></param>
        public void AddReceiptTotalTaxes(ReceiptRow pReceiptRow) {
            if (pReceiptRow == null) {
                return;
            }
            // Totals already present on the receipt are stored as they are; otherwise
            // SetTotalTaxesByPositionTaxes is called first to build them. In both paths Add throws
            // when the receipt's PkID is 0, and in the second path it throws ArgumentNullException
            // if ReceiptTotalTaxes is still null.
            if (pReceiptRow.ReceiptTotalTaxes != null && pReceiptRow.ReceiptTotalTaxes.Count > 0) {
                Add(pReceiptRow.ReceiptTotalTaxes, pReceiptRow.PkID, TaxRowOriginType.ReceiptTax);
            }
            else {
                pReceiptRow.SetTotalTaxesByPositionTaxes();
                if (pReceiptRow.Positions != null) {
                    Add(pReceiptRow.ReceiptTotalTaxes, pReceiptRow.PkID, TaxRowOriginType.ReceiptTax);
                }
            }
        }

        public void AddChargeDiscountAmounts(ReceiptRow pReceiptRow) {
            // A null receipt or a null discount list adds nothing; otherwise the rows are stored
            // with type ChargeDiscountTaxAdjustment.
            if (pReceiptRow != null && pReceiptRow.ChargeDiscountTaxes != null) {
                Add(pReceiptRow.ChargeDiscountTaxes, pReceiptRow.PkID, TaxRowOriginType.ChargeDiscountTaxAdjustment);
            }
        }

        public void AddPositionTaxes(ReceiptRow pReceiptRow) {
            if (pReceiptRow == null) {
                return;
            }
            if (pReceiptRow.Positions != null) {
                foreach (PositionRow pPositionRow in pReceiptRow.Positions) {
                    if (pPositionRow != null) {
                        if (pPositionRow.TaxRow != null) {
                            // The position's own TaxRow object is stored, so the type and key set
                            // below also show through the position.
                            TaxRow tNewTaxRow = pPositionRow.TaxRow;
                            // For SalesClear receipts the row keeps whatever Type it already has;
                            // every other receipt type marks it as PositionTax.
                            if (pReceiptRow.ReceiptType != ReceiptType.SalesClear) {
                                tNewTaxRow.Type = TaxRowOriginType.PositionTax;
                            }
                            tNewTaxRow.FkReceiptID = pReceiptRow.PkID;
                            // Unlike the list overload of Add, this path does not check for a
                            // receipt key of 0.
                            Add(tNewTaxRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add an entry to Taxes table
        /// </summary>
        /// <param name="pRow"></param>
        /// <returns></returns>
        public long Add(TaxRow pRow) {

            // set pkid
            pRow.PkID = GetNextRowID();

            // add row
            Rows.Add(pRow);
            return pRow.PkID;
        }


        /// <summary>
        /// Gibt das Anfangsdatum der Daten dieses Reports zurück. Falls noch keine Daten vorhanden sind wird DateTime.minValue zurückgegeben.
        /// </summary>
        /// <returns>Das Anfangsdatum der Daten</returns>
        public override DateTime GetStartDate() {
            // Sorts a copy of the rows by time and takes the first, leaving Rows in insertion
            // order.
            DateTime tReturn = DateTime.MinValue;
            if (Rows != null) {
                var tSortedRows = Rows.OrderBy(x => x.DateTime).ToList();
                if (tSortedRows.Count > 0) {
                    tReturn = tSortedRows[0].DateTime;
                }
            }
            return tReturn;
        }

        
        protected override string SerializeToCSVString() {
            // Uses ServiceStack's CsvSerializer to turn the whole row list into one CSV string.
            return CsvSerializer.SerializeToCsv<TaxRow>(Rows);
        }

        /// <summary>
        /// Gibt das Enddatum der Daten dieser Datasetup zurück. Falls noch keine Daten vorhanden sind wird DateTime.minValue zurückgegeben.
        /// </summary>
        /// <returns>Das Enddatum der Daten</returns>
        public override DateTime GetEndDate() {
            DateTime tReturn = DateTime.MinValue;
            if (Rows != null) {
                // Same as GetStartDate but sorted descending, so the latest row time wins.
                var tSortedRows = Rows.OrderByDescending(x => x.DateTime).ToList();
                if (tSortedRows.Count > 0) {
                    tReturn = tSortedRows[0].DateTime;
                }
            }
            return tReturn;
        }

        /// <summary>
        /// Keys follow the row count: an empty table hands out 1, and a table with 3 rows hands out
        /// 4.
        /// </summary>
        private long GetNextRowID() {
            return Rows.Count + 1;
        }

        public override int GetRowCount() {
            int Returns = 0;
            if (Rows != null) {
                Returns = Rows.Count;
            }
            return Returns;
        }

        public List<TaxRow> GetRowsByBelongsToPkID(long pPkID)
        {
            var tRowList = new List<TaxRow>();
            // A key of 0 returns an empty list at once, so rows with an unset link are never
            // matched.
            if (pPkID == 0)
            {
                return tRowList;
            }
            if (Rows != null)
            {
                foreach (TaxRow tRow in Rows)
                {
                    if (tRow != null)
                    {
                        if (tRow.BelongsToPkID == pPkID)
                        {
                            tRowList.Add(tRow);
                        }
                    }
                }
            }
            return tRowList;
        }

        /// <summary>
        /// Returns the first row with this primary key, or null.
        /// </summary>
        public TaxRow GetRowByPK(long pKey)
        {
            if (Rows != null)
            {
                foreach (TaxRow tRow in Rows)
                {
                    if (tRow.PkID == pKey)
                    {
                        return tRow;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 0 when no row has the key, which a caller cannot tell apart from a row whose
        /// rate is 0.
        /// </summary>
        public decimal GetRateByPK(long pPrimaryKey)
        {
            var tRow = GetRowByPK(pPrimaryKey);
            if (tRow != null)
            {
                return tRow.Rate;
            }
            return 0;
        }

        /// <summary>
        /// Narrows GetTaxesByReceiptRow to one type; when that call finds nothing and returns null,
        /// this method returns an empty list instead.
        /// </summary>
        public List<TaxRow> GetTaxesByReceiptRow(ReceiptRow pRegistrationReceiptRow, TaxRowOriginType pReceiptTax)
        {
            List<TaxRow> tRows = new List<TaxRow>();
            List<TaxRow> tAllRows = GetTaxesByReceiptRow(pRegistrationReceiptRow);
            if (tAllRows != null)
            {
                foreach (TaxRow tRow in tAllRows)
                {
                    if (tRow != null)
                    {
                        if (tRow.Type == pReceiptTax)
                        {
                            tRows.Add(tRow);
                        }
                    }
                }
            }
            return tRows;
        }
        /// <summary>
        /// Returns only ReceiptTax rows of the receipt with the given key, in table order; an
        /// unknown key gives an empty list.
        /// </summary>
        public TaxRowList GetReceiptTaxesReceiptFK(long pFkReceiptID)
        {
            var tReturn = new TaxRowList();
            if (Rows != null)
            {
                foreach (TaxRow tTaxRow in Rows) {
                    if (tTaxRow != null) {
                        if (tTaxRow.FkReceiptID == pFkReceiptID && tTaxRow.Type == TaxRowOriginType.ReceiptTax) {
                            tReturn.Add(tTaxRow);
                        }
                    }
                }
            }
            return tReturn;
        }

        /// <summary>
        /// calculates the total turnover by tax rate
        /// </summary>
        /// <param name="pType"></param>
        /// <param name="pFromReceiptNumber"> only add from this receipt number on</param>
        /// <returns></returns>
        public TaxRowList GetTotalTurnoverPerTaxrate(TaxRowOriginType pType, long pFromReceiptNumber = 0)
        {
            // Keeps rows of the given type whose FkReceiptID is at least pFromReceiptNumber, with
            // 0 turning that filter off; for example, 5 keeps rows of receipts 5, 6 and on. Kept
            // rows are merged by rate into new rows, so the table itself is not changed and the
            // merged rows carry the default Type.
            var tReturn = new TaxRowList();
            if (Rows != null)
            {
                foreach(TaxRow tRow in Rows)
                {
                    if (tRow != null)
                    {
                        if (pFromReceiptNumber == 0 || tRow.FkReceiptID >= pFromReceiptNumber)
                        {
                            if (tRow.Type == pType)
                            {
                                tReturn.AggregateToExistingOrAdd(tRow);
                            }
                        }
                    }
                }
            }
            return tReturn;
        }

        public override List<PropertyInfo> GetAllExportableColumns() {
            // Passes TaxRow as the row type to the base helper that lists its exportable
            // properties.
            return GetAllPropertiesByType(typeof(TaxRow), true);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null receipt, and returns null rather than an empty
        /// list when no row carries the receipt's PkID.
        /// </summary>
        public List<TaxRow> GetTaxesByReceiptRow(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
            {
                throw new ArgumentNullException("pReceiptRow");
            }
            List<TaxRow> tReturn = new List<TaxRow>();
            if (Rows != null)
            {
                foreach (TaxRow tRow in Rows)
                {
                    if (tRow != null)
                    {
                        if (tRow.FkReceiptID == pReceiptRow.PkID)
                        {
                            tReturn.Add(tRow);
                        }
                    }
                }
            }
            if (tReturn.Count < 1)
            {
                return null;
            }
            return tReturn;
        }
    }
}
