/*
 * Checks referential and basic field integrity across the receipt, tax, cashflow, report and
 * position tables of an EVVAVEX model. The constructor copies the five table references.
 * DoValidation runs one pass per table, receipt table first. Each pass walks the non-null rows,
 * checks the primary key, DataOrigin, Date and Time fields, and resolves the row's foreign keys
 * against the receipt table; cashflow rows are also resolved against the cashflow table itself.
 * Each non-null row adds one to the validated-element count, and findings carry the row's table
 * and key as origin.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.Report;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Validation.Tests
{
    /// <summary>
    /// tests if all referenced parts really exists
    /// </summary>
    public class IntegrityCheck : AMDIDEAValidationTest
    {
        /// <summary>
        /// Public setters allow a table to be replaced after construction; DoValidation reads
        /// whatever is set when it runs.
        /// </summary>
        public ReportTable ReportTable { get; set; }
        public TaxesTable TaxesTable { get; set; }
        public ReceiptTable ReceiptTable { get; set; }
        public CashFlowTable CashflowTable { get; set; }
        public ReceiptPositionTable PositionTable { get; set; }

        public IntegrityCheck(EVVAVEXDataModel pModel)
            : base("Integrity-Check", "Check the integrity of all tables (all referenced data exists)")
        {
            // Only the model must exist; each table may be null and is checked where it is used.
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }

            CashflowTable = pModel.Cashflow;
            ReceiptTable = pModel.ReceiptTable;
            TaxesTable = pModel.Taxes;
            ReportTable = pModel.ReportTable;
            PositionTable = pModel.PositionTable;
        }

        public override void DoValidation()
        {
            // Without a receipt table nothing runs, not even InitMainProcess. The tax, cashflow
            // and position passes call ReceiptTable.PrimaryKeyExists without their own null check
            // and rely on this return.
            if (ReceiptTable == null)
            {
                return;
            }

            // 5 equals the number of ReportMainProgress(1) calls that follow.
            InitMainProcess("Checking integrity on tables", 5);
            CheckReceiptTable();
            ReportMainProgress(1);
            CheckTaxTable();
            ReportMainProgress(1);
            CheckCashflowTable();
            ReportMainProgress(1);
            CheckReportTable();
            ReportMainProgress(1);
            CheckPositionTable();
            ReportMainProgress(1);
            ReportProcessEnded();
        }

        /// <summary>
        /// For each receipt row, a zero PkID, a zero ReceiptNumber, or an empty Date or Time is an
        /// error, and an empty DataOrigin is a warning. A nonzero BelongsToPkID must exist in the
        /// receipt table itself.
        /// </summary>
        private void CheckReceiptTable()
        {
            if (ReceiptTable == null || ReceiptTable.Rows == null)
            {
                return;
            }

            // pkIndex is a 1-based position that counts only non-null rows, because null rows skip
            // the increment at the end; it is not the PkID.
            int pkIndex = 1;
            foreach (ReceiptRow receiptRow in ReceiptTable.Rows)
            {
                if (receiptRow == null)
                {
                    continue;
                }

                // The origin names the row by table name and PkID, so a row with PkID 0 is
                // reported under key 0.
                var originInfo = new DataOriginInfo
                                     {
                                         TableReference = new OriginInfo.TableOriginInfo(ReceiptTable.TableName, receiptRow.PkID, 0)
                                     };

                // One details object serves every message raised for this row.
                var details = new ValidationDetails();
                
                if (receiptRow.PkID == 0)
                {
                    AddValidationError("PrimaryKey of receipt-table-entry is 0", details, originInfo);
                }

                if (string.IsNullOrEmpty(receiptRow.DataOrigin))
                {
                    AddValidationWarning("DataOrigin of receipt-table-entry is empty. There should be no data without specified data-origin", details, originInfo);
                }

                if (string.IsNullOrEmpty(receiptRow.Date))
                {
                    AddValidationError("Date is not set in a receipt-table-row", details, originInfo);
                }

                if (string.IsNullOrEmpty(receiptRow.Time))
                {
                    AddValidationError("Time is not set in a receipt-table-row", details, originInfo);
                }

                if (receiptRow.ReceiptNumber == 0)
                {
                    AddValidationError("receipt number of receipt-table-entry is 0", details, originInfo);
                }

                // 0 means no parent reference, so only nonzero values are looked up.
                if (receiptRow.BelongsToPkID != 0 && !ReceiptTable.PrimaryKeyExists(receiptRow.BelongsToPkID))
                {
                    var comm = "row with PK " + receiptRow.BelongsToPkID + " referenced from belongsToReportField at row " + pkIndex + " not exists.";
                    AddValidationError(comm, details, originInfo);
                }

                // For rows the helper classifies as reports, the report table must hold a row
                // keyed to this receipt, and that row's Turnover must equal the receipt's
                // TotalTurnover; both values go into details as expected and current.
                if (IDEAValidationHelper.IsReport(receiptRow))
                {
                    // A missing report table counts as the report row not being found.
                    if (ReportTable == null || !ReportTable.ForeignKKeyReceiptIDExists(receiptRow))
                    {
                        var comm = "a row in receipt-table (PK: " + receiptRow.PkID + "), declared as report, can not be found in report-table";
                        AddValidationError(comm, details, originInfo);
                    }
                    else
                    {
                        // Read without a null check, relying on the ForeignKKeyReceiptIDExists
                        // test just above.
                        var reportRow = ReportTable.GetRowByForeignKey(receiptRow.PkID);
                        details.AddExpectedAndCurrentValue(reportRow.Turnover, receiptRow.TotalTurnover);
                        if (reportRow.Turnover != receiptRow.TotalTurnover)
                        {
                            AddValidationError("Values of a report are not consistent (receipt-table <-> report-table)", details, originInfo);
                        }
                    }
                }

                // Counted once per non-null row, however many messages it raised.
                IncreaseValidatedElementCount(1);
                pkIndex++;
            }
        }

        /// <summary>
        /// Runs the same field checks as the other passes, and FkReceiptID must be a key in the
        /// receipt table. Rows with a nonzero Value must also have a nonzero Multiplier and
        /// SingleItemPrice.
        /// </summary>
        private void CheckPositionTable()
        {
            if (PositionTable == null || PositionTable.Rows == null)
            {
                return;
            }


            int pkIndex = 1;
            foreach (PositionRow row in PositionTable.Rows)
            {
                if (row == null)
                {
                    continue;
                }

                var originInfo = new DataOriginInfo
                                     {
                                         TableReference = new OriginInfo.TableOriginInfo(PositionTable.TableName, row.PkID, 0)
                                     };

                var details = new ValidationDetails();
                
                if (row.PkID == 0)
                {
                    AddValidationError("PrimaryKey of position-table-entry is missing", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.DataOrigin))
                {
                    AddValidationWarning("DataOrigin of position-table-entry is empty. There should be no data without specified data-origin", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Date))
                {
                    AddValidationError("Date is not set in a position-table-row", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Time))
                {
                    AddValidationError("Time is not set in a position-table-row", details, originInfo, row);
                }

                var ridx = row.FkReceiptID;
                if (!ReceiptTable.PrimaryKeyExists(ridx))
                {
                    var comm = "row with PK " + ridx + " referenced from taxesTable at row " + pkIndex + " not exists.";
                    AddValidationError(comm, details, originInfo, row);
                }

                if (row.Value != 0) // Walkthrough-receipt generates rows with not mandatory fields, so they cant be recalculated
                {
                  // Example: Value 10 with Multiplier 2 and SingleItemPrice 0 gives one error;
                  // Value 0 skips both checks.
                  if (row.Multiplier == 0)
                   {
                      AddValidationError("the row-value cannot be recalculated, because the mutliplier is 0 (value should be 0, as well)", details, originInfo, row);
                   }
                   
                  if (row.SingleItemPrice == 0)
                   {
                      AddValidationError("the row-value cannot be recalculated, because the single-item-price is 0 (value should be 0, as well)", details, originInfo, row);
                   }
                }

                IncreaseValidatedElementCount(1);
                pkIndex++;
            }
        }

        /// <summary>
        /// A zero FkReceipt is only a warning, while a nonzero key missing from the receipt table
        /// is an error.
        /// </summary>
        private void CheckReportTable()
        {
            // A missing report table skips this pass; receipt rows declared as reports are still
            // flagged in the receipt pass.
            if (ReportTable == null || ReportTable.Rows == null)
            {
                return;
            }

            // i counts non-null rows from 1 and is used only in message text.
            var i = 1;
            foreach (var row in ReportTable.Rows)
            {
                if (row == null)
                {
                    continue;
                }
                var originInfo = new DataOriginInfo
                                     {
                                         TableReference = new OriginInfo.TableOriginInfo(ReportTable.TableName, row.PkID, 0)
                                     };
                var details = new ValidationDetails();

                if (row.PkID == 0)
                {
                    AddValidationError("PrimaryKey of report-table-entry is missing", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.DataOrigin))
                {
                    AddValidationWarning("DataOrigin of report-table-entry is empty. There should be no data without specified data-origin", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Date))
                {
                    AddValidationError("Date is not set in a report-table-row", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Time))
                {
                    AddValidationError("Time is not set in a report-table-row", details, originInfo, row);
                }

                var ridx = row.FkReceipt;
                if (ridx == 0)
                {
                    var comm = "row " + i + " has no reference to receipt-table.";
                    AddValidationWarning(comm, details, originInfo, row);
                }
                else
                {
                    if (!ReceiptTable.PrimaryKeyExists(ridx))
                    {
                        var comm = "row with PK " + ridx + " referenced from report-table at row " + i + " not exists.";
                        AddValidationError(comm, details, originInfo, row);
                    }
                }

                // ToLower makes the match case-insensitive, so "Unknown" also triggers it. An
                // empty DataOrigin is warned here as well as above, which gives such a row two
                // warnings.
                if (string.IsNullOrEmpty(row.DataOrigin) || row.DataOrigin.ToLower().Contains("unknown"))
                {
                    AddValidationWarning("a report-file is missing. Values cannot be read", details, originInfo, row);
                }

                IncreaseValidatedElementCount(1);
                i++;
            }
        }

        /// <summary>
        /// Besides the common field checks, FkReceiptID must exist in the receipt table, and a
        /// nonzero BelongsToPkID must be a key of the cashflow table itself; the unresolved key is
        /// recorded as the expected value, with 0 as current.
        /// </summary>
        private void CheckCashflowTable()
        {
            if (CashflowTable == null || CashflowTable.Rows == null)
            {
                return;
            }

            var i          = 1;

            foreach (var row in CashflowTable.Rows)
            {
                if (row == null)
                {
                    continue;
                }

                var originInfo = new DataOriginInfo
                                     {
                                         TableReference = new OriginInfo.TableOriginInfo(CashflowTable.TableName, row.PkID, 0)
                                     };
                var details = new ValidationDetails();

                if (row.PkID == 0)
                {
                    var msg = "PrimaryKey of Cashflow-table-entry is missing";
                    AddValidationError(msg, details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.DataOrigin))
                {
                    AddValidationWarning("DataOrigin of cashflow-table-entry is empty. There should be no data without specified data-origin", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Date))
                {
                    AddValidationError("Date is not set in a cashflow-table-row", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Time))
                {
                    AddValidationError("Time is not set in a cashflow-table-row", details, originInfo, row);
                }

                // Unlike in the report pass, a zero FkReceiptID gets no special handling and fails
                // unless 0 is a receipt key.
                var ridx = row.FkReceiptID;
                if (!ReceiptTable.PrimaryKeyExists(ridx))
                {
                    var comm = "row with PK " + ridx + " referenced from report-table at row " + i + " not exists.";
                    AddValidationError(comm, details, originInfo, row);
                }

                var belongsToR = row.BelongsToPkID;
                if (belongsToR != 0 && !CashflowTable.PrimaryKeyExists(belongsToR))
                {
                    details.AddExpectedAndCurrentValue(belongsToR, 0);
                    AddValidationError("belongsTo-relation in cashflow-table could not be resolved", details, originInfo, row);
                }

                IncreaseValidatedElementCount(1);
                i++;
            }
        }

        /// <summary>
        /// Tax rows get the common field checks and must point through FkReceiptID to an existing
        /// receipt row; this pass has no belongs-to check.
        /// </summary>
        private void CheckTaxTable()
        {
            if (TaxesTable == null || TaxesTable.Rows == null)
            {
                return;
            }

           int i = 1;

           foreach (TaxRow row in TaxesTable.Rows)
           {
                if (row == null)
                {
                    continue;
                }

                var originInfo = new DataOriginInfo
                                     {
                                         TableReference = new OriginInfo.TableOriginInfo(TaxesTable.TableName, row.PkID, 0)
                                     };

                var details = new ValidationDetails();
                if (row.PkID == 0)
                {
                    AddValidationError("PrimaryKey of taxes-table is missing.", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.DataOrigin))
                {
                    AddValidationWarning("DataOrigin of tax-table-entry is empty. There should be no data without specified data-origin", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Date))
                {
                    AddValidationError("Date is not set in a tax-table-row", details, originInfo, row);
                }

                if (string.IsNullOrEmpty(row.Time))
                {
                    AddValidationError("Time is not set in a tax-table-row", details, originInfo, row);
                }

                var ridx = row.FkReceiptID;
                if (!ReceiptTable.PrimaryKeyExists(ridx))
                {
                    var comm = "row with PK " + ridx + " referenced from taxesTable at row " + i + " not exists.";
                    AddValidationError(comm, details, originInfo, row);
                }

                IncreaseValidatedElementCount(1);
                i++;
            }
        }
    }
}
