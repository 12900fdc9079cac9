/*
 * Checks basic fields and cross-table references in the five journal tables taken from one model:
 * receipts, taxes, cashflow, reports and positions. DoValidation runs one private check per table
 * in a fixed order and advances the main progress after each, which is why the process is
 * initialised with five steps. Each check walks the non-null rows of its table. It requires a
 * non-zero primary key and a non-empty date and time, and warns on an empty data origin. For the
 * dependent tables it also confirms that the referenced receipt key exists in the receipt table.
 * Findings go through the base-class helpers, which attach a note to a passed row only for errors;
 * the receipt check passes no row, so its errors leave no note.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    /// <summary>
    /// The table properties are public and settable, so a caller can replace or clear a table after
    /// construction. Each check skips a table that is null or has no rows, except the receipt
    /// table, which DoValidation requires.
    /// </summary>
    public class IntegrityCheck : AMDIDEAValidationTest
    {
        public Tables.Report.ReportTable ReportTable { get; set; }

        public Tables.ReceiptTaxes.TaxesTable TaxesTable { get; set; }

        public Tables.Receipt.ReceiptTable ReceiptTable { get; set; }

        public Tables.Cashflow.CashFlowTable CashflowTable { get; set; }

        public Tables.Position.ReceiptPositionTable PositionTable { get; set; }

        /// <summary>
        /// Copies the five table references out of the model once, so later reassignments on the
        /// model are not seen by this test. A null model throws ArgumentNullException, but null
        /// tables inside it are accepted.
        /// </summary>
        public IntegrityCheck(EVVAVEXDataModel pModel) : base("Integrity-Check", "Check the integrity of all tables (all referenced data exists)")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException ("pModel");
            }
            CashflowTable = pModel.Cashflow;
            ReceiptTable = pModel.ReceiptTable;
            TaxesTable = pModel.Taxes;
            ReportTable = pModel.ReportTable;
            PositionTable = pModel.PositionTable;

        }

        public override void DoValidation()
        {
            // Without a receipt table nothing is checked and no process is started. This guard is
            // also what lets the dependent-table checks call ReceiptTable.PrimaryKeyExists without
            // testing it for null.
            if (ReceiptTable == null)
            {
                return;
            }
            // Five steps match the five ReportMainProgress calls below, one after each table
            // check.
            InitMainProcess("Checking integrity on tables", 5);

            // The checks only read the tables, apart from adding notes to rows, so their order
            // only decides the order in which messages appear.
            CheckReceiptTable();
            ReportMainProgress();
            CheckTaxTable();
            ReportMainProgress();
            CheckCashflowTable();
            ReportMainProgress();
            CheckReportTable();
            ReportMainProgress();
            CheckPositionTable();

            ReportMainProgress();
            // Closes the process after the fifth progress step.
            ReportProcessEnded();
        }

        /// <summary>
        /// Besides the common field checks, receipt rows get two relation checks. A non-zero
        /// BelongsToPkID must name an existing row of this same table. A row classified as a report
        /// must have a matching report-table row with the same turnover.
        /// </summary>
        private void CheckReceiptTable()
        {
            if (ReceiptTable != null && ReceiptTable.Rows != null)
            {
                // cnt is the 1-based position among non-null rows only, since it is incremented
                // inside the null check. It supplies the row number in message texts, while the
                // origin carries the primary key.
                int cnt = 1;
                foreach (var row in ReceiptTable.Rows)
                {
                    if (row != null)
                    {
                        //DataOrigin formatieren
                        DataOriginInfo info = new DataOriginInfo
                        {
                            TableReference = new TableOriginInfo(ReceiptTable.TableMetadata.Name, row.PkID)
                        };

                        // One details object is passed to every message for this row; only the
                        // report-consistency branch puts values into it.
                        ValidationDetails valDetails = new ValidationDetails();
                        // Errors in this method are raised without passing the row, so unlike the
                        // other tables no note is attached to receipt rows.
                        if (row.PkID == 0)
                        {
                            string error = "PrimaryKey of receipt-table-entry is 0";
                            AddValidationError(error, valDetails, info);
                        }
                        if (String.IsNullOrEmpty(row.DataOrigin))
                        {
                            AddValidationWarning("DataOrigin of receipt-table-entry is empty. There should be no data without specified data-origin", valDetails, info);
                        }
                        if (String.IsNullOrEmpty(row.Date))
                        {
                            AddValidationError("Date is not set in a receipt-table-row", valDetails, info);
                        }
                        if (String.IsNullOrEmpty(row.Time))
                        {
                            AddValidationError("Time is not set in a receipt-table-row", valDetails, info);
                        }
                        if (row.ReceiptNumber == 0)
                        {
                            AddValidationError("receipt number of receipt-table-entry is 0", valDetails, info);
                        }
                        // A BelongsToPkID of 0 means no reference and is not looked up; any other
                        // value must exist as a primary key in the receipt table.
                        if (row.BelongsToPkID != 0 && ReceiptTable.PrimaryKeyExists(row.BelongsToPkID) == false)
                        {
                            string report = "row with PK " + row.BelongsToPkID + " referenced from belongsToReportField at row " + cnt + " not exists.";
                            AddValidationError(report, valDetails, info);
                        }

                        // For a report receipt, the report row is found by using the receipt's own
                        // PkID as foreign key. Its Turnover must equal the receipt's TotalTurnover
                        // exactly, so 1250.00 against 1249.90 is an error.
                        if (Helper.IDEAValidationHelper.IsReport(row))
                        {

                            // A missing report table counts as the report row not being found.
                            if (ReportTable == null || false == ReportTable.ForeignKKeyReceiptIDExists(row))
                            {
                                string report = "a row in receipt-table (PK: " + row.PkID + "), declared as report, can not be found in report-table";
                                AddValidationError(report, valDetails, info);
                            }
                            else
                            {
                                var repRow = ReportTable.GetRowByForeignKey(row.PkID);
                                // Expected and current values are recorded before comparing, so a
                                // mismatch message carries both amounts.
                                valDetails.AddExpectedAndCurrentValue(repRow.Turnover, row.TotalTurnover);
                                if (repRow.Turnover != row.TotalTurnover)
                                {
                                    AddValidationError("Values of a report are not consistent (receipt-table <-> report-table)", valDetails, info);
                                }
                            }
                        }

                        // Counted once per non-null row, however many findings the row produced.
                        IncreaseValidatedElementCount();
                        cnt++;
                    }
                }
            }
        }

        /// <summary>
        /// Besides the common field checks, a position must point at an existing receipt. If it has
        /// a value, it must also have the multiplier and price from which that value is computed.
        /// </summary>
        private void CheckPositionTable()
        {
            if (PositionTable != null && PositionTable.Rows != null)
            {
                int cnt = 1;
                foreach (var row in PositionTable.Rows)
                {
                    if (row != null)
                    {
                        DataOriginInfo info = new DataOriginInfo
                        {
                            TableReference = new TableOriginInfo(PositionTable.TableMetadata.Name, row.PkID)
                        };

                        ValidationDetails valDetails = new ValidationDetails();
                        if (row.PkID == 0)
                        {
                            AddValidationError("PrimaryKey of position-table-entry is missing", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.DataOrigin))
                        {
                            AddValidationWarning("DataOrigin of position-table-entry is empty. There should be no data without specified data-origin", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Date))
                        {
                            AddValidationError("Date is not set in a position-table-row", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Time))
                        {
                            AddValidationError("Time is not set in a position-table-row", valDetails, info, row);
                        }

                        long fKReceiptId = row.FkReceiptID;
                        // FkReceiptID is looked up as is, without treating 0 as no reference.
                        // ReceiptTable is non-null here because DoValidation returns early
                        // otherwise.
                        if (ReceiptTable.PrimaryKeyExists(fKReceiptId) == false)
                        {
                            string report = "row with PK " + fKReceiptId + " referenced from position-table at row " + cnt + " not exists.";
                            AddValidationError(report, valDetails, info, row);
                        }


                        // A non-zero value needs both a non-zero multiplier and a non-zero
                        // single-item price, and both errors can be raised for the same row. For
                        // example, value 12.00 with multiplier 0 yields the multiplier error. A
                        // zero value is not examined here.
                        if (row.Value != 0.0M)
                        {
                            if (row.Multiplier == 0.0M)
                            {
                                AddValidationError("the row-value cannot be recalculated, because the mutliplier is 0 (value should be 0, as well)", valDetails, info, row);
                            }
                            if (row.SingleItemPrice == 0.0M)
                            {
                                AddValidationError("the row-value cannot be recalculated, because the single-item-price is 0 (value should be 0, as well)", valDetails, info, row);
                            }
                        }

                        IncreaseValidatedElementCount();
                        cnt++;
                    }
                }
            }
        }

        /// <summary>
        /// Report rows point back at receipts through FkReceipt. Unlike the other dependent tables,
        /// a zero key only warns, and only a non-zero key without a matching receipt row is an
        /// error.
        /// </summary>
        private void CheckReportTable()
        {
            if (ReportTable != null && ReportTable.Rows != null)
            {
                int cnt = 1;
                foreach (var row in (ReportTable.Rows))
                {
                    if (row != null)
                    {
                        DataOriginInfo info = new DataOriginInfo
                        {
                            TableReference = new TableOriginInfo(ReportTable.TableMetadata.Name, row.PkID)
                        };

                        ValidationDetails valDetails = new ValidationDetails();
                        if (row.PkID == 0)
                        {
                            AddValidationError("PrimaryKey of report-table-entry is missing", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.DataOrigin))
                        {
                            AddValidationWarning("DataOrigin of report-table-entry is empty. There should be no data without specified data-origin", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Date))
                        {
                            AddValidationError("Date is not set in a report-table-row", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Time))
                        {
                            AddValidationError("Time is not set in a report-table-row", valDetails, info, row);
                        }

                        long fKReceiptId = row.FkReceipt;
                        if (fKReceiptId == 0)
                        {
                            string report = "row " + cnt + " has no reference to receipt-table.";
                            AddValidationWarning(report, valDetails, info, row);
                        }
                        else if (ReceiptTable.PrimaryKeyExists(fKReceiptId) == false)
                        {
                            string report = "row with PK " + fKReceiptId + " referenced from report-table at row " + cnt + " not exists.";
                            AddValidationError(report, valDetails, info, row);
                        }

                        // An empty DataOrigin raises two warnings, this one and the one above. A
                        // non-empty origin containing "unknown" in any letter case raises only
                        // this one. Warnings attach no note to the row even though it is passed.
                        if (String.IsNullOrEmpty(row.DataOrigin) || row.DataOrigin.ToLower().Contains("unknown"))
                        {
                            AddValidationWarning("a report-file is missing. Values cannot be read", valDetails, info, row);
                        }
                        IncreaseValidatedElementCount();
                        cnt++;
                    }
                }
            }
        }

        /// <summary>
        /// Cashflow rows are checked against the receipt table like taxes and positions. In
        /// addition, a non-zero BelongsToPkID must resolve to a primary key within the cashflow
        /// table itself.
        /// </summary>
        private void CheckCashflowTable()
        {
            if (CashflowTable != null && CashflowTable.Rows != null)
            {

                int cnt = 1;
                foreach (var row in (CashflowTable.Rows))
                {
                    if (row != null)
                    {
                        DataOriginInfo info = new DataOriginInfo
                        {
                            TableReference = new TableOriginInfo(CashflowTable.TableMetadata.Name, row.PkID)
                        };


                        ValidationDetails valDetails = new ValidationDetails();
                        if (row.PkID == 0)
                        {
                            string info2 = "PrimaryKey of Cashflow-table-entry is missing";
                            AddValidationError(info2, valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.DataOrigin))
                        {
                            AddValidationWarning("DataOrigin of cashflow-table-entry is empty. There should be no data without specified data-origin", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Date))
                        {
                            AddValidationError("Date is not set in a cashflow-table-row", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Time))
                        {
                            AddValidationError("Time is not set in a cashflow-table-row", valDetails, info, row);
                        }

                        long fKReceiptId = row.FkReceiptID;
                        if (ReceiptTable.PrimaryKeyExists(fKReceiptId) == false)
                        {
                            string report = "row with PK " + fKReceiptId + " referenced from cashflow-table at row " + cnt + " not exists.";
                            AddValidationError(report, valDetails, info, row);
                        }

                        long belongsTo = row.BelongsToPkID;
                        if (belongsTo != 0)
                        {
                            if (!(CashflowTable.PrimaryKeyExists(belongsTo)))
                            {
                                // The details record the unresolved key as expected and 0 as
                                // current, for example expected 42, current 0.
                                valDetails.AddExpectedAndCurrentValue(belongsTo, 0);
                                AddValidationError("belongsTo-relation in cashflow-table could not be resolved", valDetails, info, row);
                            }
                        }

                        IncreaseValidatedElementCount();
                        cnt++;
                    }
                }
            }
        }

        /// <summary>
        /// Tax rows get the common field checks plus the existence check of their receipt key.
        /// </summary>
        private void CheckTaxTable()
        {
            if (TaxesTable != null && TaxesTable.Rows != null)
            {
                int cnt = 1;
                foreach (var row in TaxesTable.Rows)
                {
                    if (row != null)
                    {

                        DataOriginInfo info = new DataOriginInfo
                        {
                            TableReference = new TableOriginInfo(TaxesTable.TableMetadata.Name, row.PkID)
                        };

                        ValidationDetails valDetails = new ValidationDetails();
                        if (row.PkID == 0)
                        {
                            AddValidationError("PrimaryKey of taxes-table is missing.", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.DataOrigin))
                        {
                            AddValidationWarning("DataOrigin of tax-table-entry is empty. There should be no data without specified data-origin", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Date))
                        {
                            AddValidationError("Date is not set in a tax-table-row", valDetails, info, row);
                        }
                        if (String.IsNullOrEmpty(row.Time))
                        {
                            AddValidationError("Time is not set in a tax-table-row", valDetails, info, row);
                        }


                        {
                            // The extra braces only scope fKReceiptId. As in the position check, a
                            // key of 0 is looked up like any other.
                            long fKReceiptId = row.FkReceiptID;
                            if (ReceiptTable.PrimaryKeyExists(fKReceiptId) == false)
                            {
                                string report = "row with PK " + fKReceiptId + " referenced from taxesTable at row " + cnt + " not exists.";
                                AddValidationError(report, valDetails, info, row);
                            }
                        }
                        IncreaseValidatedElementCount();
                        cnt++;
                    }
                }
            }
        }
    }

}
