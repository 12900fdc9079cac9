/*
 * Checks the cashflow table of the data model in six passes that each walk its rows and record
 * warnings, errors or infos with a table and row origin. The passes cover unknown payment types,
 * payment sums per receipt against the receipt table, parent rows against the rows that belong to
 * them, missing foreign-currency factors, the cash flag, and a running drawer that must not go
 * below zero. The constructor captures the cashflow and receipt tables once, and DoValidation runs
 * the passes in a fixed order with one progress step after each. Most passes return quietly when
 * the table is missing, but the receipt comparison throws.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    public class CashflowTableValidation : AMDIDEAValidationTest
    {
        /// <summary>
        /// Only a null model is rejected here; either table may still be null, and each pass deals
        /// with that on its own.
        /// </summary>
        public CashflowTableValidation(EVVAVEXDataModel pModel) : base("cashflow-table-validation", "tests, if the payments are congruent with the receipt-sums, if the cashflow is matching with drawer-states ...")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }

            CashflowTable = pModel.Cashflow;
            ReceiptTable = pModel.ReceiptTable;
        }

        private ReceiptTable ReceiptTable { get; set; }

        private CashFlowTable CashflowTable { get; set; }


        public override void DoValidation()
        {
            // The step count of 6 matches the six ReportMainProgress calls below, so adding or
            // removing a pass means changing this number too.
            InitMainProcess("CashflowTable validation", 6);

            DoUnknownPaymentTypesTest();
            ReportMainProgress();

            // Throws when either table is missing, so the passes after it do not run in that case.
            // It is also the only pass that sets ValidatedElementCount, to the number of receipt
            // groups.
            DoProgressionTest();
            ReportMainProgress();

            RecalculateSums();
            ReportMainProgress();

            ValueFactorIsSetToForeignCurrencyPayment();
            ReportMainProgress();

            CheckIsCash();
            ReportMainProgress();

            CheckDrawerOnNegativeValues();
            ReportMainProgress();

            ReportProcessEnded();
        }

        /// <summary>
        /// Warns once for each non-null row whose Type is Unknown. One origin object and one
        /// details object serve all rows, and the origin's table reference is reassigned for each
        /// row before any warning is added.
        /// </summary>
        private void DoUnknownPaymentTypesTest()
        {
            if (CashflowTable == null)
            {
                return;
            }

            DataOriginInfo origin = new DataOriginInfo();
            ValidationDetails details = new ValidationDetails();

            foreach (CashflowRow cashflowRow in CashflowTable.Rows)
            {
                if (cashflowRow == null)
                {
                    continue;
                }

                origin.TableReference = new TableOriginInfo(CashflowTable.TableMetadata.Name, cashflowRow.PkID);

                if (cashflowRow.Type == CashFlowType.Unknown)
                {
                    AddValidationWarning("Unknown payment-type detected", details, origin);
                }
            }
        }

        private void CheckDrawerOnNegativeValues()
        {
            // The drawer accumulates the cash rows in table order, so at each step it holds the
            // running cash state up to the current row.
            CashflowRowList drawer = new CashflowRowList();
            if (CashflowTable != null && CashflowTable.Rows != null)
            {
                foreach (CashflowRow row in CashflowTable.Rows)
                {
                    if (row != null && row.IsCash)
                    {
                        DataOriginInfo origin = new DataOriginInfo()
                        {
                            TableReference = new TableOriginInfo(CashflowTable.TableMetadata.Name, row.PkID)
                        };

                        CashflowRow drawerEntry = new CashflowRow(row);
                        drawer.AddOrAggregate(drawerEntry);

                        // The drawer is checked again after every cash row is added. An entry that
                        // stays in the list GetNegativeValues returns is therefore reported once
                        // more, with the current row's origin, for each later cash row.
                        CashflowRowList negativeEntries = drawer.GetNegativeValues();
                        if (negativeEntries != null && negativeEntries.Count > 0)
                        {
                            foreach (CashflowRow negativeRow in negativeEntries)
                            {
                                if (negativeRow != null)
                                {
                                    AddValidationWarning("a cashflow-type in the drawer was smaller than 0: " + negativeRow.Type + "(" + negativeRow.Amount + ")",
                                        new ValidationDetails(), origin, row);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares each row's IsCash flag with the classification
        /// IDEAValidationHelper.IsCashPayment derives from its Type and warns when they disagree.
        /// The message says which side the type falls on; for example, a cash type whose flag is
        /// false gets the "is a cash-type" text.
        /// </summary>
        private void CheckIsCash()
        {
            if (CashflowTable == null || CashflowTable.Rows == null)
            {
                return;
            }

            foreach (CashflowRow row in CashflowTable.Rows)
            {
                if (row == null)
                {
                    continue;
                }

                DataOriginInfo origin = new DataOriginInfo()
                {
                    TableReference = new TableOriginInfo(CashflowTable.TableMetadata.Name, row.PkID)
                };

                bool isCash = IDEAValidationHelper.IsCashPayment(row.Type);
                if (row.IsCash != isCash)
                {
                    string text = isCash ? "the cashflowType is a cash-type. the rows flag for that is set wrong" : "the cashflowType is no cash-type. the rows flag for that is set wrong";
                    AddValidationWarning(text, new ValidationDetails(), origin, row);
                }
            }
        }

        private void ValueFactorIsSetToForeignCurrencyPayment()
        {
            if (CashflowTable == null)
            {
                return;
            }

            // Only rows of type ForeignCurrency are looked at, and a null result means there is
            // nothing to check.
            List<CashflowRow> rows = CashflowTable.GetRowsByType(CashFlowType.ForeignCurrency);
            if (rows != null)
            {
                foreach (CashflowRow row in rows)
                {
                    if (row != null)
                    {
                        DataOriginInfo origin = new DataOriginInfo()
                        {
                            TableReference = new TableOriginInfo(CashflowTable.TableMetadata.Name, row.PkID)
                        };

                        // A factor of zero counts as not set and gives a warning. Any other value,
                        // such as 1.25, passes.
                        if (row.ConversionFactor == decimal.Zero &&
                            row.ConversionFactor != decimal.One)
                        {
                            //no factor set to foreignCurrency
                            AddValidationWarning("Factor of Foreign-Currency-ReceiptPayment is not set", new ValidationDetails(), origin, row);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Treats every row as a possible parent and sums the rows that belong to it by its PkID;
        /// rows with no belonging rows are skipped. Example: children of 10.00 and 5.50 against a
        /// parent Amount of 15.50 pass, while against 20.00 they give an error with expected 15.50
        /// and current 20.00.
        /// </summary>
        private void RecalculateSums()
        {
            if (CashflowTable == null)
            {
                return;
            }

            if (CashflowTable.Rows != null)
            {
                foreach (CashflowRow paymentRow in CashflowTable.Rows)
                {
                    if (paymentRow != null)
                    {
                        List<CashflowRow> belongingPaymentRows = CashflowTable.GetByBelongsTo(paymentRow.PkID);

                        if (belongingPaymentRows != null && belongingPaymentRows.Count > 0)
                        {
                            DataOriginInfo origin = new DataOriginInfo()
                            {
                                TableReference = new TableOriginInfo(CashflowTable.TableMetadata.Name, paymentRow.PkID)
                            };

                            decimal total = IDEAValidationHelper.SumUpPaymentRows(belongingPaymentRows);

                            ValidationDetails details = new ValidationDetails();
                            details.AddExpectedAndCurrentValue(total, paymentRow.Amount);

                            // A corrupt row with a zero Amount is taken as unreadable rather than
                            // wrong, so it only gets a warning. A corrupt row with a nonzero
                            // Amount still goes through the equality check and can give an error.
                            if (paymentRow.IsCorrupt &&
                                paymentRow.Amount == decimal.Zero)
                            {
                                AddValidationWarning("ReceiptPayment-sum of belonging cashflow-rows does not match expected value. The row is marked as corrupt, maybe some data could not be read", details, origin, paymentRow);
                            }
                            else if (total != paymentRow.Amount)
                            {
                                AddValidationError("ReceiptPayment-sum of belonging cashflow-rows does not match expected value. Maybe a drawerstate of a report cant be recalculated", details, origin, paymentRow);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups the cashflow rows by the receipt they refer to and compares each group's payment
        /// sum with that receipt's TotalCashflow. The checks run in a fixed order and only the
        /// first that applies is reported: a missing receipt, then any corrupt row in the group,
        /// then a sum mismatch, and otherwise an info.
        /// </summary>
        private void DoProgressionTest()
        {
            if (CashflowTable == null)
            {
                throw new Exception("table not set");
            }

            if (ReceiptTable == null)
            {
                throw new Exception("receiptTable not set");
            }

            Dictionary<long, List<CashflowRow>> rowGroups = IDEAValidationHelper.GroupPaymentRowsByReceipt(CashflowTable.Rows);
            if (rowGroups != null)
            {
                ValidatedElementCount = rowGroups.Count;
                foreach (KeyValuePair<long, List<CashflowRow>> group in rowGroups)
                {
                    decimal paymentSum = IDEAValidationHelper.SumUpPaymentRows(group.Value);
                    ReceiptRow receiptEntry = ReceiptTable.GetRowByPrimaryKey(group.Key);

                    // The origin names the cashflow table but carries the receipt key of the
                    // group, not the id of a cashflow row.
                    DataOriginInfo origin = new DataOriginInfo()
                    {
                        TableReference = new TableOriginInfo(CashflowTable.TableMetadata.Name, group.Key)
                    };

                    // The first row of the group stands for the whole group in each report entry,
                    // and it stays null when the group is empty.
                    CashflowRow sampleRow = null;
                    if (group.Value != null && group.Value.Count > 0)
                    {
                        sampleRow = group.Value[0];
                    }

                    ValidationDetails details = new ValidationDetails();
                    if (receiptEntry == null)
                    {
                        AddValidationError("cashflow-entry has no valid reference to receipt-table. Foreign-key not found", details, origin, sampleRow);
                    }
                    else if (group.Value != null && group.Value.Exists(r => r != null && r.IsCorrupt))
                    {
                        // A single corrupt row in the group is enough to replace the sum
                        // comparison with this warning.
                        AddValidationWarning("the payment-sum cant be fully matched with the total turnover of the receipt, because at least one line was marked as corrupt.\n", details, origin, sampleRow);
                    }
                    else if (paymentSum != receiptEntry.TotalCashflow)
                    {
                        details.AddExpectedAndCurrentValue(receiptEntry.TotalTurnover, paymentSum);
                        AddValidationError("total-cashflow from receipt-table does not match with cashflow in cashflow-table", details, origin, sampleRow);
                    }
                    else
                    {
                        details.AddExpectedAndCurrentValue(receiptEntry.TotalTurnover, paymentSum);
                        AddValidationInfo("total-turnover of receipt is matching the total-payment. OK", details, origin, sampleRow);
                    }
                }
            }
        }

        private static bool IsPaymentReceiptWithoutTurnover(ReceiptRow pEntryFromReceiptTable)
        {
            if (pEntryFromReceiptTable == null)
            {
                return false;
            }

            return pEntryFromReceiptTable.ReceiptType == ReceiptType.DirectDrawerAccess;
        }

        private static bool AnyRowsCorrupt(Dictionary<long, List<CashflowRow>>.ValueCollection pValues)
        {
            if (pValues != null)
            {
                foreach (List<CashflowRow> rowGroup in pValues)
                {
                    if (rowGroup != null)
                    {
                        foreach (CashflowRow row in rowGroup)
                        {
                            if (row != null && row.IsCorrupt)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
