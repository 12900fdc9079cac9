/*
 * Holds an IDEA-standard fiscal journal as five linked tables: receipts, positions, cashflow,
 * taxes and reports. Callers fill it through AddReceipt, AddReport and the position helpers, which
 * split each receipt or report into rows of the right table and use the receipt's PkID as the
 * foreign key of its child rows. DoPostProcessing then walks the receipt, tax and cashflow rows in
 * descending PkID order and sets BelongsToPkID so rows point at the financial Z1 report rows that
 * cover them, and it makes sure an index file exists. SerializeCSV finally writes every table plus
 * the index file into one directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Common_Journal.General;
using Common_Journal.General.Enumerals.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.CouponTransactions;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.Validation.Messages;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Exceptions;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Searcher;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt.PositionTypes.TaxableReceiptPosition;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard
{
    /// <summary>
    /// member data model, representing the IDEA-description-standard
    /// ALL DEFINITIONS CAN BE FOUND IN THE DOCUMENT:
    /// 1.2.1.0178_IDEA-Description-Standard
    /// </summary>
    [Serializable]
    public class EVVAVEXDataModel : AIDEADescriptionModel
    {
        /// <summary>
        /// Backing fields for the lazily created tables; the properties below fill them on first
        /// read, so these stay null until then.
        /// </summary>
        private Tables.Receipt.ReceiptTable mReceipt;
        private Tables.Position.ReceiptPositionTable mReceiptPosition;
        private Tables.Cashflow.CashFlowTable mCashflow;
        private TaxesTable mTaxes;
        private Tables.Report.ReportTable mReport;

        /// <summary>
        /// Passes the fixed data model kind, format string, validator and searcher to the base
        /// class; the last two base arguments are null.
        /// </summary>
        public EVVAVEXDataModel() : base(FiscalDataModel.IDEA, "2.0.4", new EVVAVEXValidator(),new IDEASearcher(),null, null)
        {
        }

        /// <summary>
        /// Creates an empty table bound to this model on first read, so the getter never returns
        /// null; a null assigned through the setter is replaced by a fresh empty table on the next
        /// read. The four table properties below follow the same pattern.
        /// </summary>
        public Tables.Receipt.ReceiptTable ReceiptTable
        {
            get
            {
                if (this.mReceipt == null)
                {
                    this.mReceipt = new Tables.Receipt.ReceiptTable(this);
                }
                return this.mReceipt;
            }
            set { this.mReceipt = value; }
        }

        public Tables.Position.ReceiptPositionTable PositionTable
        {
            get
            {
                if (this.mReceiptPosition == null)
                {
                    this.mReceiptPosition = new Tables.Position.ReceiptPositionTable(this);
                }
                return this.mReceiptPosition;
            }
            set { this.mReceiptPosition = value; }
        }

        public Tables.Cashflow.CashFlowTable Cashflow
        {
            get
            {
                if (this.mCashflow == null)
                {
                    this.mCashflow = new Tables.Cashflow.CashFlowTable(this);
                }
                return this.mCashflow;
            }
            set { this.mCashflow = value; }
        }

        public Tables.ReceiptTaxes.TaxesTable Taxes
        {
            get
            {
                if (this.mTaxes == null)
                {
                    this.mTaxes = new Tables.ReceiptTaxes.TaxesTable(this);
                }
                return this.mTaxes;
            }
            set { this.mTaxes = value; }
        }

        public Tables.Report.ReportTable ReportTable
        {
            get
            {
                if (this.mReport == null)
                {
                    this.mReport = new Tables.Report.ReportTable(this);
                }
                return this.mReport;
            }
            set { this.mReport = value; }
        }

        #region Serialization

        /// <summary>
        /// Returns the written files in a fixed order: the receipt, position, cashflow, taxes and
        /// report table files, then the index file.
        /// </summary>
        public override List<FileInfo> SerializeCSV(string pDir)
        {
            var files = new List<FileInfo>();

            // The directory is prepared before anything is written, so table files from an earlier
            // export do not remain beside the new ones.
            CreateAndEmptyDirectory(pDir);

            files.AddRange(this.WriteDataTablesToCSV(pDir));
            // IndexFile is dereferenced here without a check, so it must be set first
            // (DoPostProcessing creates it when missing); otherwise this call throws a
            // NullReferenceException.
            files.Add(this.IndexFile.Write(pDir));

            return files;
        }

        #endregion

        #region Writer

        /// <summary>
        /// Writes the error, warning and info messages of ValidationTestsRun, plus the test run
        /// itself, as four CSV files named with ValidationFilePrefix. File.WriteAllText overwrites
        /// files that already exist.
        /// </summary>
        private IEnumerable<FileInfo> WriteValidationTablesToCSV(string pPath)
        {
            var files = new List<FileInfo>();

            var errors = this.ValidationTestsRun.GetAllMessages(ValidationMessageClass.Error);
            var warnings = this.ValidationTestsRun.GetAllMessages(ValidationMessageClass.Warning);
            var infos = this.ValidationTestsRun.GetAllMessages(ValidationMessageClass.Info);

            var csvTests = ServiceStack.Text.CsvSerializer.SerializeToString(this.ValidationTestsRun);
            var csvErrr = ServiceStack.Text.CsvSerializer.SerializeToString(errors);
            var csvWarn = ServiceStack.Text.CsvSerializer.SerializeToString(warnings);
            var csvInfo = ServiceStack.Text.CsvSerializer.SerializeToString(infos);


            // Paths are joined with a literal backslash instead of Path.Combine, so the separator
            // is the Windows one whatever the platform.
            var fileErr = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Error.csv");
            var fileWarn = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Warning.csv");
            var fileInfo = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Info.csv");
            var fileTest = new FileInfo(pPath + "\\" + ValidationFilePrefix + "Overview.csv");

            System.IO.File.WriteAllText(fileErr.FullName, csvErrr);
            System.IO.File.WriteAllText(fileWarn.FullName, csvWarn);
            System.IO.File.WriteAllText(fileInfo.FullName, csvInfo);
            System.IO.File.WriteAllText(fileTest.FullName, csvTests);

            // The returned list starts with the overview file, even though the error file is
            // written first.
            files.Add(fileTest);
            files.Add(fileErr);
            files.Add(fileWarn);
            files.Add(fileInfo);

            return files;
        }

        /// <summary>
        /// Each table is written separately. A table whose serialisation or write throws passes the
        /// error on to the caller, so the export does not report success with a table file missing.
        /// </summary>
        private IEnumerable<FileInfo> WriteDataTablesToCSV(string pPath)
        {
            var files = new List<FileInfo>();

            var rowCount = GetAllRows().Count;

            #region Write Data Row Content

            // Because every table getter creates an empty table when none exists, none of these
            // checks fails; each call adds five files, one per table, even when a table has no
            // rows.
            if (this.ReceiptTable != null)
            {
                files.Add(this.ReceiptTable.SerializeToCSVFile(pPath));
            }

            if (this.PositionTable != null)
            {
                files.Add(this.PositionTable.SerializeToCSVFile(pPath));
            }

            if (this.Cashflow != null)
            {
                files.Add(this.Cashflow.SerializeToCSVFile(pPath));
            }

            if (this.Taxes != null)
            {
                files.Add(this.Taxes.SerializeToCSVFile(pPath));
            }

            if (this.ReportTable != null)
            {
                files.Add(this.ReportTable.SerializeToCSVFile(pPath));
            }

            #endregion

            return files;
        }

        #endregion

        #region PostProcessing

        /// <summary>
        /// Links rows to their covering reports. Each of the three steps works on its own table and
        /// orders it by PkID itself. The index file is created only if none is set yet, so an index
        /// assigned earlier is kept.
        /// </summary>
        public void DoPostProcessing()
        {
            SetProgressionIDInReceiptTable();
            this.SetProgressionIDInTaxTable_MethodB();

            this.SetProgressionIDInCashflowTable_MethodB();

            if (this.IndexFile == null)
            {
                this.IndexFile = new General.Metadata.MetadataIndexFile(this);
            }
        }

        #region CashflowRows

        /// <summary>
        /// Links each cashflow row to the cashflow row of the same Type in the nearest financial Z1
        /// report above it in PkID order. For example, with PkIDs 10 (Z1, cash), 9 (Z1, card), 8
        /// (sale, cash), 5 (Z1, cash) and 4 (sale, cash), rows 10 and 9 form one report set, row 8
        /// gets 10, row 5 starts a new set and row 4 gets 5.
        /// </summary>
        private void SetProgressionIDInCashflowTable_MethodB()
        {
            if (this.Cashflow == null)
            {
                return;
            }
            if (this.ReceiptTable == null)
            {
                return;
            }
            // RemoveAll changes the table's own row list, so null rows are removed from the model
            // for good, not only from this pass.
            var cashflowTable = this.Cashflow;
            //Removing NULLS
            cashflowTable.Rows.RemoveAll(p => p == null);
            
            //WE TAKE AND ORDER BY THE PKID. OR THE RECEIPTID. if the cashbox swap happens we might get an issue here.
            var cashflowsOrdered = cashflowTable.Rows.OrderByDescending(p => p.PkID).ToList();

            //each belongs-to-pkid differs by type
            var dict = new Dictionary<CashFlowType, long>();

            // Tracks the entry type of the previous row that was processed. Training and
            // OtherReport rows skip this assignment through continue, so they do not split a run
            // of Z1 rows.
            var lastPkIdEntryType = CashflowEntryType.Unknown;            
            // The loop runs from the highest PkID down, so dict always holds the Z1 rows of the
            // report with the next higher PkID than the current row.
            foreach (CashflowRow cashRow in cashflowsOrdered)
            {
                if (cashRow == null)
                {
                    continue;
                }
                // Training rows are neither linked nor allowed to change the report set.
                if (cashRow.IsTraining)
                {
                    continue;
                }
                // Cashflow rows of non-Z1 reports are left unlinked and are not used as link
                // targets.
                if (cashRow.CashflowEntryType == CashflowEntryType.OtherReport)
                {
                    continue;
                }




                // Consecutive Z1 rows belong to one report; the first Z1 row after any other
                // processed row starts a new set, so links never reach back past the latest Z1
                // report.
                if (cashRow.CashflowEntryType == CashflowEntryType.ExpectedDrawerStateFinancialZ1)
                {
                    if (lastPkIdEntryType != CashflowEntryType.ExpectedDrawerStateFinancialZ1)
                    {
                        dict = new Dictionary<CashFlowType, long>();
                    }
                    // When a report has two rows of the same Type, only the first one met (the
                    // higher PkID) is kept as the target.
                    if (!dict.ContainsKey(cashRow.Type))
                    {
                        dict.Add(cashRow.Type, cashRow.PkID);
                    }
                }
                else if (cashRow.CashflowEntryType != CashflowEntryType.Unknown)
                {
                    // Rows of a Type that the current report set does not contain, and rows seen
                    // before any Z1 row, keep their previous BelongsToPkID.
                    if (dict.ContainsKey(cashRow.Type))
                    {
                        cashRow.BelongsToPkID = dict[cashRow.Type];
                    }
                }

                // Unknown rows also reach this line, so an Unknown row ends the current run of Z1
                // rows even though it is never linked.
                lastPkIdEntryType = cashRow.CashflowEntryType;
            }
        }

        #endregion
        #region TaxRows

        /// <summary>
        /// Links tax rows in descending PkID order. Receipt tax rows point to the same-rate row of
        /// the nearest financial Z1 report above them, and position-type tax rows point to the
        /// same-rate receipt tax row of the run just seen, but only when both rows have the same
        /// FkReceiptID.
        /// </summary>
        private void SetProgressionIDInTaxTable_MethodB()
        {
            TaxesTable tTaxesTable = this.Taxes;
            if (tTaxesTable == null)
            {
                return;
            }
            if (tTaxesTable.Rows == null)
            {
                return;
            }

            // Removes null rows from the table's list itself, not from a copy.
            tTaxesTable.Rows.RemoveAll(p => p == null);

            List<TaxRow> ordered = tTaxesTable.Rows.OrderByDescending(p => p.PkID).ToList();

            //search
            //{Type} of Receipt
            //  only itself
            //  {Type} of Report? Add to the taxlist, of the report
            //{Type} of Position
            //  belongs to corresponding rate of the latest {Type} of Receipt

            TaxRowList tReports = new TaxRowList();
            // Holds the current run of consecutive ReceiptTax rows; a position row can only match
            // a receipt row that was met earlier in this loop, that is, one with a higher PkID.
            TaxRowList tRecent = new TaxRowList();

            // Training rows skip this via continue, so they neither end a run nor start one; every
            // other row type, including unmatched ones, ends the current run.
            TaxRowOriginType tLastIteration_originType = TaxRowOriginType.Unknown;
            foreach (TaxRow row in ordered)
            {
                if (row == null)
                {
                    continue;
                }
                if (row.IsTraining)
                {
                    continue;
                }

                // Only the first row per rate is kept in a report set, so with two 20 rates in one
                // Z1 report the one with the higher PkID becomes the target.
                if (row.Type == TaxRowOriginType.ExpectedTaxesFinancialReportZ1)
                {
                    if (tLastIteration_originType != TaxRowOriginType.ExpectedTaxesFinancialReportZ1)
                    {
                        tReports = new TaxRowList();
                    }
                    if (!tReports.ContainsRate(row.Rate))
                    {
                        tReports.Add(row);
                    }
                }
                else if (IsReceiptTaxType(row.Type))
                {
                    // A new receipt run starts only after a row of another type, so ReceiptTax
                    // rows that follow one another directly, even across receipts, land in one
                    // list.
                    if (!IsReceiptTaxType(tLastIteration_originType))
                    {
                        tRecent = new TaxRowList();
                    }
                    // An Add that throws is ignored, and the row then stays out of tRecent; the
                    // row itself can still be linked to a report below.
                    try { tRecent.Add(row); } catch (System.Exception) { }

                    // Receipt tax rows seen before any Z1 report row, or with a rate the report
                    // does not list, keep their BelongsToPkID.
                    if (tReports.ContainsRate(row.Rate))
                    {
                        TaxRow tRow = tReports.GetSingleRowByRate(row.Rate);
                        if (tRow != null)
                        {
                            row.BelongsToPkID = tRow.PkID;
                        }
                    }
                }
                else if (IsPositionTaxType(row.Type))
                {
                    // Position-type rows do not change tRecent, so all position rows under one
                    // receipt run look up the same list.
                    if (tRecent.ContainsRate(row.Rate))
                    {
                        TaxRow tRow = tRecent.GetSingleRowByRate(row.Rate);
                        if (tRow != null)
                        {
                            // The foreign key check stops a position row from linking to a run
                            // whose receipt differs, for example when the receipt run was left
                            // over from another receipt.
                            if (tRow.FkReceiptID == row.FkReceiptID)
                            {
                                row.BelongsToPkID = tRow.PkID;
                            }
                        }
                    }
                }


                // Stored for the next row so the run checks above can tell whether the type
                // changed.
                tLastIteration_originType = row.Type;
            }
        }

        /// <summary>
        /// Only ReceiptTax counts here; ChargeDiscountTaxAdjustment is handled as a position type
        /// by IsPositionTaxType.
        /// </summary>
        private static bool IsReceiptTaxType(TaxRowOriginType pType)
        {
            switch (pType)
            {
                case TaxRowOriginType.ReceiptTax:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// These three types are the ones linked to a receipt tax row rather than to a report.
        /// </summary>
        private static bool IsPositionTaxType(TaxRowOriginType pType)
        {
            switch (pType)
            {
                case TaxRowOriginType.PositionTax:
                case TaxRowOriginType.ChargeDiscountTaxAdjustment:
                case TaxRowOriginType.SalesClearTaxAdjustment:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// For each tax row whose rate is 0, copies the rate from the rows that
        /// GetReceiptTaxesReceiptFK returns for the same FkReceiptID. The copy happens only when
        /// exactly one such row exists and its rate is not 0, and a transformation note is added.
        /// Rows whose rate is changed are updated in place while the loop runs.
        /// </summary>
        private void CreateTaxrateOfMissingTaxratesIfPossible()
        {
            var taxTable = this.Taxes;
            if (taxTable != null)
            {
                if (taxTable.Rows != null)
                {
                    foreach (TaxRow tax in taxTable.Rows)
                    {
                        if (tax == null)
                        {
                            continue;
                        }
                        // Rate 0 is treated as a missing rate; a row with a real 0 rate goes
                        // through the same lookup.
                        if (tax.Rate == 0)
                        {
                            var rows = taxTable.GetReceiptTaxesReceiptFK(tax.FkReceiptID);
                            if (rows != null)
                            {
                                // With two or more candidate rows the right rate cannot be chosen,
                                // so the row keeps rate 0.
                                if (rows.Count == 1)
                                {
                                    //Only if there is one taxrate, in the taxes of the receipt
                                    var otherTax = rows[0];
                                    if (otherTax != null)
                                    {
                                        if (otherTax.Rate != 0)
                                        {
                                            tax.Rate = otherTax.Rate;
                                            tax.Notes.AddNote(NoteSender.Transformation, "referenced to the only taxrate that was found in the receipt.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion


        #region WorkInProgress
        /// <summary>
        /// Attaches a position to the Positions list of its receipt, found by FkReceiptID. Only the
        /// receipt row changes here; PositionTable is not updated.
        /// </summary>
        public void AddPositionToReceipt(PositionRow pPositionRow)
        {
            if (pPositionRow == null)
            { throw new ArgumentNullException("pPositionRow"); }

            // A FkReceiptID of 0 counts as not assigned, so it is rejected before the lookup.
            if (pPositionRow.FkReceiptID == 0)
            { throw new ArgumentException("PositionRow is not assigned to any receipt"); }

            if (this.ReceiptTable == null)
            { throw new System.Exception("No receipts exists"); }

            var receiptRow = this.ReceiptTable.GetRowByPrimaryKey(pPositionRow.FkReceiptID);
            if (receiptRow == null)
            { throw new ArgumentException("ReceiptRow, the position is assigned to, does not exist"); }

            if (receiptRow.Positions == null)
            { receiptRow.Positions = new PositionRowList(); }

            // Positions is created on demand, so the first position of a receipt starts a new
            // list.
            receiptRow.Positions.Add(pPositionRow);
        }

        /// <summary>
        /// Links tax rows in descending FkReceiptID order. Receipt and charge-discount rows point
        /// to the same-rate row of their own receipt's ReceiptTotalTaxes, and rows of report
        /// receipts fill reportTaxes from closing reports. Other rows whose receipt is missing or
        /// not taxable point to the same-rate row in reportTaxes.
        /// </summary>
        private void SetProgressionIDInTaxTable_MethodA()
        {
            var tTaxesTable = this.Taxes;
            var tReceiptTable = this.ReceiptTable;
            var tReportTable = this.ReportTable;
            if (tTaxesTable == null)
            {
                return;
            }
            if (tTaxesTable.Rows == null)
            {
                return;
            }
            if (tReceiptTable == null)
            {
                return;
            }
            if (tReportTable == null)
            {
                return;
            }

            // reportTaxes collects the tax rows of one closing report, the one met most recently
            // in this loop.
            var reportTaxes = new List<TaxRow>();//Available in this receipt and the next

            tTaxesTable.Rows.RemoveAll(p => p == null);

            //WE TAKE AND ORDER BY THE PKID. OR THE RECEIPTID. if the cashbox swap happens we might get an issue here.
            var cashflowsOrdered = tTaxesTable.Rows.OrderByDescending(p => p.FkReceiptID).ToList();

            // The list is sorted by FkReceiptID, not PkID, so rows of one receipt are visited
            // together, in an order among themselves that the sort does not fix.
            foreach (TaxRow tRow in cashflowsOrdered)
            {
                if (tRow == null)
                {
                    continue;
                }

                // The receipt checks come first, so a ReceiptTax or charge-discount row is never
                // treated as a report row, even on a report receipt.
                if (TaxRowBelongsToReceipt(tRow))
                {
                    var tReceipt = tReceiptTable.GetRowByPrimaryKey(tRow.FkReceiptID);
                    if (tReceipt != null)
                    {
                        if (tReceipt.ReceiptTotalTaxes != null)
                        {
                            var tTaxRow = tReceipt.ReceiptTotalTaxes.GetSingleRowByRate(tRow.Rate);
                            if (tTaxRow != null)
                            {
                                tRow.BelongsToPkID = tTaxRow.PkID;
                            }
                        }
                    }
                }
                else if (TaxRowBelongsToReport(tRow, tReceiptTable))
                {
                    // The report row is read by the receipt key and used without a null check.
                    var tReportRow = tReportTable.GetRowByForeignKey(tRow.FkReceiptID);
                    // Rows of reports that are not marked as closing are skipped and do not touch
                    // reportTaxes.
                    if (tReportRow.IsClosingReport)
                    {
                        if (tReportRow.ReportMode == ReportMode.X)
                        {
                            var tTaxRow = GetTaxRowByRate(reportTaxes, tRow.Rate);
                            if (tTaxRow != null)
                            {
                                tRow.BelongsToPkID = tTaxRow.PkID;
                            }
                        }
                        // reportTaxes is cleared when a row of a different report receipt arrives,
                        // so it only ever holds rows of one closing report.
                        if (reportTaxes.Count > 0)
                        {
                             if (reportTaxes[0].FkReceiptID != tRow.FkReceiptID)
                            {
                                reportTaxes.Clear();
                            }
                        }
                       
                        // The row is added after its own lookup above, so an X-mode row never
                        // links to itself.
                        reportTaxes.Add(tRow);
                    }
                }
                else if (reportTaxes.Count > 0)
                {
                    // Rows that are neither receipt nor report rows are linked only when
                    // reportTaxes is not empty and their receipt is missing or not taxable;
                    // GetTaxRowByRate returns the last same-rate row in the list.
                    var tReceipt = tReceiptTable.GetRowByPrimaryKey(tRow.FkReceiptID);
                    if (tReceipt == null || !tReceipt.IsTaxableReceipt)
                    {
                        //We do this because the tax rows can contain value zero
                        var tTaxRow = GetTaxRowByRate(reportTaxes, tRow.Rate);
                        if (tTaxRow != null)
                        {
                            tRow.BelongsToPkID = tTaxRow.PkID;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Report Closings and x-reports will share the taxes of the last closing report. Set them to Closing in the row
        /// </summary>
        private void SetClosingReports()
        {
            // Marks every Z-mode report as closing unless IDEAValidationHelper.IsTemporaryReport
            // says it is temporary; reports of other modes keep their current flag.
            if (this.ReportTable == null)
            {
                return;
            }

            var reports = this.ReportTable;
            if (reports.Rows != null)
            {
                foreach (ReportRow report in reports.Rows)
                {
                    if (report == null)
                    {
                        continue;
                    }
                    // IsClosingReport is only ever set to true here, so running this twice gives
                    // the same result.
                    if (report.ReportMode == ReportMode.Z)
                    {
                        if (!IDEAValidationHelper.IsTemporaryReport(report, reports))
                        {
                            report.IsClosingReport = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds each position through AddPositionToReceipt; a null list does nothing and null
        /// entries are skipped.
        /// </summary>
        public void AddPositions(List<PositionRow> pPositionRows)
        {
            if (pPositionRows != null)
            {
                foreach (PositionRow row in pPositionRows)
                {
                    if (row == null)
                    {
                        continue;
                    }
                    // The check runs row by row, so when a later row lacks a DataOrigin, the rows
                    // before it have already been added and stay added.
                    if (string.IsNullOrEmpty(row.DataOrigin))
                    {
                        throw new DataModellException(row, DataModelExceptionTypes.MissingRowDataOrigin);
                    }
                    this.AddPositionToReceipt(row);
                }
            }
        }

        /// <summary>
        /// Links every receipt to the nearest closing financial Z1 report receipt above it in
        /// descending PkID order. For example, with PkIDs 12 (sale), 10 (Z1), 9 (sale), 7 (Z1) and
        /// 6 (sale), row 12 stays unlinked, 9 gets 10 and 6 gets 7.
        /// </summary>
        private void SetProgressionIDInReceiptTable()
        {
            if (this.ReceiptTable == null)
            {
                return;
            }
            if (this.ReportTable == null)
            {
                return;
            }
            var tableReceipt = this.ReceiptTable;
            var tableReport = this.ReportTable;
            if (tableReceipt.Rows == null)
            {
                return;
            }
            if (tableReport.Rows == null)
            {
                return;
            }
            //Removing NULL. we cannot use where because we need a list object not a IEnumerable
            tableReceipt.Rows.RemoveAll(p => p == null);

            //WE TAKE AND ORDER BY THE PKID. OR THE RECEIPTID. if the cashbox swap happens we might get an issue here.
            var receiptsOrdered_PKID = tableReceipt.Rows.OrderByDescending(p => p.PkID).ToList();


            // Null until the first closing report is met, so receipts with a higher PkID than
            // every closing report keep their BelongsToPkID.
            ReceiptRow lastClosingReceipt = null;
            foreach (ReceiptRow receipt in receiptsOrdered_PKID)
            {
                if (receipt == null)
                {
                    continue;
                }
                // Whether a receipt is a closing Z1 financial report is decided by
                // IDEAValidationHelper using the report table.
                if (!IDEAValidationHelper.ReceiptRowIsClosingZ1FinancialReport(receipt, tableReport))
                {
                    if (!receipt.IsTraining && !receipt.IsCopy)
                    {
                        if (lastClosingReceipt != null)
                        {
                            // Training receipts, copies and AnyReport receipts are not linked, but
                            // they do not reset lastClosingReceipt either.
                            if (receipt.ReceiptType != ReceiptType.AnyReport)
                            {
                                receipt.BelongsToPkID = lastClosingReceipt.PkID;
                            }
                        }
                    }
                }
                else { lastClosingReceipt = receipt; }

            }
        }

        /// <summary>
        /// For each cashflow row of a report receipt, finds the receipts that GetByBelongsToZ
        /// returns for that report's PkID. It then links their cashflow rows of the same Type to
        /// the report's cashflow row, so the result depends on the receipt links that exist when it
        /// runs.
        /// </summary>
        private void SetProgressionIDInCashflowTable_MethodA()
        {
            if (this.Cashflow == null)
            {
                return;
            }
            if (this.ReceiptTable == null)
            {
                return;
            }
            var cashflowTable = this.Cashflow;
            var receiptTable = this.ReceiptTable;
            if (cashflowTable.Rows != null)
            {
                foreach (CashflowRow cashRow in cashflowTable.Rows)
                {
                    if (cashRow == null)
                    {
                        continue;
                    }
                    // Cashflow rows whose receipt is missing, or is not a report by
                    // IDEAValidationHelper.IsReport, are skipped.
                    var receipt = receiptTable.GetRowByPrimaryKey(cashRow.FkReceiptID);
                    if (receipt != null)
                    {
                        if (!IDEAValidationHelper.IsReport(receipt))
                        {
                            continue;
                        }
                    }
                    else { continue; }

                    // Called once per report cashflow row, so a report with three cashflow rows
                    // revisits the same assigned receipts three times, each time matching a
                    // different Type.
                    var receiptsAssigned = receiptTable.GetByBelongsToZ(receipt.PkID);

                    if (receiptsAssigned != null)
                    {
                        foreach (ReceiptRow assignedReceipt in receiptsAssigned)
                        {
                            if (assignedReceipt == null)
                            {
                                continue;
                            }
                            var cashRows = cashflowTable.GetByFKReceipt(assignedReceipt.PkID);
                            if (cashRows != null)
                            {
                                foreach (CashflowRow cashRow1 in cashRows)
                                {
                                    if (cashRow1 == null)
                                    {
                                        continue;
                                    }
                                    // Cashflow rows of training receipts are reset to 0 whatever
                                    // their Type.
                                    if (assignedReceipt.IsTraining)
                                    {
                                        cashRow1.BelongsToPkID = 0;
                                        continue;
                                    }
                                    // Rows of another Type are left as they are, so a receipt row
                                    // ends up linked to the report row of its own Type.
                                    if (cashRow1.Type == cashRow.Type)
                                    {
                                        cashRow1.BelongsToPkID = cashRow.PkID;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        #endregion
        #region ADD Methods

        /// <summary>
        /// Adds the datablock of the receipt
        /// </summary>
        /// <param name="pReceiptRow"></param>
        public void AddReceipt(ReceiptRow pReceiptRow)
        {
            // Adds a receipt and splits its parts into the other tables. The receipt is added
            // first, so its PkID can serve as the foreign key for the position and cashflow rows
            // added after it.
            if (pReceiptRow == null)
            {
                throw new ArgumentNullException("pReceiptRow");
            }

            if (this.ReceiptTable == null)
            {
                this.ReceiptTable = new Tables.Receipt.ReceiptTable(this);
            }

            // ReceiptTable is never null here because its getter creates it, so the check above
            // never needs to create one.
            this.ReceiptTable.Add(pReceiptRow);

            // Tax rows are written only for taxable receipts; see AddReceiptRowToTaxTable.
            this.AddReceiptRowToTaxTable(pReceiptRow);

            if (pReceiptRow.Positions != null)
            {
                // Positions and cashflow are copied into their tables only when the receipt
                // carries them; a null list adds nothing.
                this.PositionTable.Add(pReceiptRow.Positions, pReceiptRow.PkID);
            }

            if (pReceiptRow.Cashflow != null)
            {
                this.Cashflow.Add(pReceiptRow.Cashflow, pReceiptRow.PkID);
            }

            // Totals are computed last, after all child rows are in their tables.
            pReceiptRow.SetTotalCashflow();
        }

        /// <summary>
        /// Builds an AnyReport receipt from a report row, taking its date, data origin, clerk and
        /// turnover. The type becomes FinancialZ1 under the same condition that
        /// ReportRowIsFinancialZ1 checks, so TaxRowBelongsToReport returns false for Z1 report
        /// receipts.
        /// </summary>
        private static ReceiptRow CreateReceiptRowByReportRow(ReportRow pReportRow, long pReceiptNumber, long pCashregisterNumber)
        {
            if (pReportRow == null)
            {
                throw new ArgumentNullException("pReportRow");
            }
            var receipt = new ReceiptRow(pReportRow.DateTime, pReportRow.DataOrigin, pReportRow.Clerk)
            {
                ReceiptType = ReceiptType.AnyReport,
                TotalTurnover = pReportRow.Turnover,
                ReceiptNumber = pReceiptNumber,
                CashregisterNumber = pCashregisterNumber,
            };

            // Only a financial Z report with interval 1 is upgraded; a financial Z report with
            // interval 2 stays AnyReport.
            if (pReportRow.ReportType == ReportType.Financial && pReportRow.Interval == 1 && pReportRow.ReportMode == ReportMode.Z)
            {
                receipt.ReceiptType = ReceiptType.FinancialZ1;
            }

            //The Receipts get their taxes by the report row at the beginging
            receipt.SetReceiptTotalTaxesManually(pReportRow.Taxes);

            return receipt;
        }

        /// <summary>
        /// Adds the tax rows of a taxable receipt in three steps: position taxes, charge-discount
        /// amounts and receipt total taxes, in that order. Receipts that are null or not taxable
        /// add nothing.
        /// </summary>
        private void AddReceiptRowToTaxTable(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
            {
                return;
            }
            if (!pReceiptRow.IsTaxableReceipt)
            {
                return;
            }

            if (pReceiptRow.ReceiptNumber == 100)
            {
                System.Console.WriteLine();
            }

            // The Taxes getter creates the table when needed, so no null check is required.
            this.Taxes.AddPositionTaxes(pReceiptRow);
            this.Taxes.AddChargeDiscountAmounts(pReceiptRow);
            this.Taxes.AddReceiptTotalTaxes(pReceiptRow);

        }

        /// <summary>
        /// Creates a receipt datablock and adds it to the receipts, taking the data from the report, can also contain taxes and cashflow object
        /// </summary>
        /// <param name="pReportRow"></param>
        /// <param name="pReceiptNumber"></param>
        /// <param name="pCashregisterNumber"></param>
        public void AddReport(ReportRow pReportRow, long pReceiptNumber, long pCashregisterNumber)
        {
            // Turns a report into a receipt row, a report row, tax rows and cashflow rows that all
            // share the new receipt's PkID. A financial Z1 report tags its tax and cashflow rows
            // with the Z1 types that the post-processing links use as targets.
            if (pReportRow == null)
            {
                throw new ArgumentNullException("pReportRow");
            }
            // Rates are resolved before the receipt is built, because the receipt takes its total
            // taxes from these rows.
            if (pReportRow.Taxes != null)
            {
                pReportRow.Taxes.ResolveAllRates();
            }
            var receipt = CreateReceiptRowByReportRow(pReportRow, pReceiptNumber, pCashregisterNumber);

            //1.1 add the RECEIPT ROW to the table, to have a fkey reference
            if (this.ReceiptTable == null)
            {
                this.ReceiptTable = new Tables.Receipt.ReceiptTable(this);
            }

            // The receipt must be in the table before the report row, since the report row is
            // added with receipt.PkID as its foreign key.
            this.ReceiptTable.Add(receipt);

            //2.2 add the REPORT ROW
            if (this.ReportTable == null)
            {
                this.ReportTable = new Tables.Report.ReportTable(this);
            }
            // ReportTable's getter already creates the table on demand, so the check above never
            // runs its body.
            this.ReportTable.Add(pReportRow, receipt.PkID);

            //2.3 add the taxes to the taxes table
            if (receipt.ReceiptTotalTaxes != null)
            {
                // Non-Z1 reports get OtherReport tax rows, which
                // SetProgressionIDInTaxTable_MethodB neither links nor uses as targets.
                var tTaxRowType = TaxRowOriginType.OtherReport;
                if (ReportRowIsFinancialZ1(pReportRow))
                {
                    tTaxRowType = TaxRowOriginType.ExpectedTaxesFinancialReportZ1;
                }
                this.Taxes.Add(receipt.ReceiptTotalTaxes, receipt.PkID, tTaxRowType);
            }

            //2.4 add the cashflows, do the cashreport sum
            if (pReportRow.Cashflow != null)
            {
                // The entry type is set on every cashflow row of the report before they are added,
                // so the cashflow post-processing can tell Z1 drawer states from other reports.
                var tEntryType = CashflowEntryType.OtherReport;
                if (ReportRowIsFinancialZ1(pReportRow))
                {
                    tEntryType = CashflowEntryType.ExpectedDrawerStateFinancialZ1;
                }
                pReportRow.Cashflow.SetEntryTypeToAll(tEntryType);
                // This uses receipt.PkID, the same key the taxes use above.
                this.Cashflow.Add(pReportRow.Cashflow, receipt.PkID);
            }

            // The total cashflow is taken from the report's own cashflow list, unlike AddReceipt,
            // which computes it without arguments.
            if (pReportRow.Cashflow != null)
            {
                //Set total cashflow
                receipt.SetTotalCashflow(pReportRow.Cashflow);
            }

            // Charge-discount and cancellation amounts are copied from the report as given; they
            // are not derived from rows.
            receipt.SetChargeDiscountAmount(pReportRow.ChargeDiscountAmount);
            receipt.SetCancellationAmountMnaually(pReportRow.CancellationAmount);
        }

        /// <summary>
        /// True only for a financial report in Z mode with interval 1; a null row gives false.
        /// </summary>
        private static bool ReportRowIsFinancialZ1(ReportRow pReportRow)
        {
            if (pReportRow == null)
            {
                return false;
            }
            return pReportRow.ReportType == ReportType.Financial && pReportRow.Interval == 1 && pReportRow.ReportMode == ReportMode.Z;
        }

        /// <summary>
        /// Builds a report row with the receipt number stored in FkReceipt and the report number in
        /// ReportID.
        /// </summary>
        private static ReportRow CreateReportRow(DateTime pDate, string pDataOrigin, Clerk pClerk,
            long pReceiptNumber, long pReportNumber, ReportType pType, ReportMode pMode, int pInterval, int pCashregisterNumber)
        {
            var row = new ReportRow(pDate, pDataOrigin, pClerk)
            {
                FkReceipt = pReceiptNumber,
                Interval = pInterval,
                ReportType = pType,
                ReportMode = pMode,
                ReportID = pReportNumber,
            };
            return row;
        }

        /// <summary>
        /// Creates a Report object, by the various properties and adds it, also creates a receipt for it.
        /// </summary>
        /// <param name="pReceiptNumber">Helps to create a datablock for the report, cannot be &lt;0</param>
        /// <param name="pReportNumber"></param>
        /// <param name="pType"></param>
        /// <param name="pInterval"></param>
        /// <param name="pTaxes"></param>
        /// <param name="pCashflow"></param>
        /// <param name="pDate"></param>
        /// <param name="pDataOrigin"></param>
        /// <param name="pCashregisterNumber"></param>
        public void AddReport(long pReceiptNumber,
            long pReportNumber, ReportType pType, ReportMode pMode, int pInterval, TaxRowList pTaxes,
            CashflowRowList pCashflow, DateTime pDate, string pDataOrigin = "", Clerk pClerk = null, int pCashregisterNumber = 1)
        {
            // Builds the report row, attaches the given tax and cashflow lists and hands it to the
            // other AddReport overload, which creates the receipt row. The cash register number
            // defaults to 1 and the clerk to null.
            var reportRow = CreateReportRow(pDate, pDataOrigin, pClerk, pReceiptNumber, pReportNumber, pType, pMode, pInterval, pCashregisterNumber);
            reportRow.Taxes = pTaxes;
            reportRow.Cashflow = pCashflow;
            this.AddReport(reportRow, pReceiptNumber, pCashregisterNumber);
        }

        #endregion

        /// <summary>
        /// Returns the last row whose rate equals pRate exactly, so with rows 10, 20, 20 the second
        /// 20 is returned. Null lists, null entries and no match all lead to null.
        /// </summary>
        private static TaxRow GetTaxRowByRate(List<TaxRow> pRows, decimal pRate)
        {
            TaxRow tReturn = null;
            if (pRows != null)
            {
                foreach (TaxRow row in pRows)
                {
                    if (row == null)
                    {
                        continue;
                    }
                    // Decimal equality is exact, so 20 and 20.0 match but 19.99 and 20 do not.
                    if (row.Rate == pRate)
                    {
                        tReturn = row;
                    }
                }
            }
            return tReturn;
        }

        /// <summary>
        /// True for ReceiptTax and ChargeDiscountTaxAdjustment rows; a null row gives false.
        /// </summary>
        private static bool TaxRowBelongsToReceipt(TaxRow pTaxRow)
        {
            if (pTaxRow == null)
            {
                return false;
            }

            //If it belongs to the Receipt
            if (pTaxRow.Type == TaxRowOriginType.ReceiptTax)
            {
                return true;
            }
            if (pTaxRow.Type == TaxRowOriginType.ChargeDiscountTaxAdjustment)//If charge discount exists, an adjustment takes place
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the row's receipt exists and is of type AnyReport; a missing receipt
        /// gives false, and null arguments throw.
        /// </summary>
        private static bool TaxRowBelongsToReport(TaxRow pTaxRow, ReceiptTable pReceiptTable)
        {
            if (pReceiptTable == null)
            {
                throw new ArgumentNullException("pReceiptTable");
            }
            if (pTaxRow == null)
            {
                throw new ArgumentNullException("pTaxRow");
            }
            long tFK = pTaxRow.FkReceiptID;
            var receipt = pReceiptTable.GetRowByPrimaryKey(tFK);
            if (receipt == null)
            {
                return false;
            }
            return receipt.ReceiptType == ReceiptType.AnyReport;
        }

        #region Helper Methods

        /// <summary>
        /// Returnes all rows in all 5 tables
        /// </summary>
        /// <returns></returns>
        public List<AMDIdeaBaseRow> GetAllRows()
        {
            // Collects the rows of the receipt, report, taxes, cashflow and position tables, in
            // that order. Null entries inside a table are copied as they are, and reading the
            // properties creates any table that does not exist yet.
            var returnList = new List<AMDIdeaBaseRow>();
            if (this.ReceiptTable != null)
            {
                if (this.ReceiptTable.Rows != null)
                {
                    returnList.AddRange(this.ReceiptTable.Rows);
                }
            }
            if (this.ReportTable != null)
            {
                if (this.ReportTable.Rows != null)
                {
                    returnList.AddRange(this.ReportTable.Rows);
                }
            }
            if (this.Taxes != null)
            {
                if (this.Taxes.Rows != null)
                {
                    returnList.AddRange(this.Taxes.Rows);
                }
            }
            if (this.Cashflow != null)
            {
                if (this.Cashflow.Rows != null)
                {
                    returnList.AddRange(this.Cashflow.Rows);
                }
            }
            if (this.PositionTable != null)
            {
                if (this.PositionTable.Rows != null)
                {
                    returnList.AddRange(this.PositionTable.Rows);
                }
            }
            // The list is new on each call, so changing it does not change the tables; the row
            // objects themselves are shared with the tables.
            return returnList;
        }

        #endregion
    }
}
