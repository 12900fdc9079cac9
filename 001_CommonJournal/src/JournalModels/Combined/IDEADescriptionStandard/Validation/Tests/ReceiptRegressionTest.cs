/*
 * Checks each receipt of the receipt table against the rows that refer to it in three other
 * tables: its positions, its tax rows and its cashflow entries. DoValidation runs the three checks
 * per receipt in that order, with one progress step and one counted element per receipt. Each
 * check throws ArgumentNullException when it gets a null receipt row or a missing table, so a
 * missing position, tax or cashflow table stops the run at the first receipt. Type-dependent rules
 * come from IDEAValidationHelper and the small predicates here, and these turn some mismatches
 * into warnings instead of errors.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    public class ReceiptRegressionTest : AMDIDEAValidationTest
    {
        public ReceiptRegressionTest(EVVAVEXDataModel pModel)
            : base("ReceiptRegressionTest", "Tries to calculate the total-Sums of receipts based on its positions and validates taxes, also some receipts has to be fully payed")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }

            ReceiptTable = pModel.ReceiptTable;
            TaxTable = pModel.Taxes;
            PositionTable = pModel.PositionTable;
            CashflowTable = pModel.Cashflow;
        }

        public CashFlowTable CashflowTable { get; set; }

        private ReceiptPositionTable PositionTable { get; set; }

        private TaxesTable TaxTable { get; set; }

        private ReceiptTable ReceiptTable { get; set; }


        public override void DoValidation()
        {
            if (ReceiptTable != null && ReceiptTable.Rows != null)
            {
                InitMainProcess("Receipt-table regression", ReceiptTable.Rows.Count);

                foreach (ReceiptRow receiptRow in ReceiptTable.Rows)
                {
                    ReportMainProgress();
                    IncreaseValidatedElementCount();

                    ValidatedPositionsByReceipt(receiptRow, PositionTable);
                    ValidateTaxesByReceiptRow(receiptRow, TaxTable);
                    ValidateReceiptCashflow(receiptRow, CashflowTable);
                }
            }

            // This is reached even when the receipt table or its rows are missing, in which case
            // the process ends without any steps.
            ReportProcessEnded();
        }

        /// <summary>
        /// Compares the receipt's cashflow entries with the receipt in up to two independent ways:
        /// the entry sum against TotalCashflow, and, for receipts that must be fully paid, against
        /// the turnover plus tips. Receipts that need not be fully paid but must have a cashflow
        /// entry are only checked for whether one exists.
        /// </summary>
        private void ValidateReceiptCashflow(ReceiptRow pRegistrationReceipt, CashFlowTable pCashflowTable)
        {
            if (pRegistrationReceipt == null)
            {
                throw new ArgumentNullException("pRegistrationReceipt");
            }

            if (pCashflowTable == null)
            {
                throw new ArgumentNullException("pCashflowTable");
            }

            decimal paymentSum = pCashflowTable.GetTotalPaymentSumByReceiptFK(pRegistrationReceipt.PkID);
            decimal totalTurnOver = pRegistrationReceipt.TotalTurnover;

            DataOriginInfo originRecepitTable = new DataOriginInfo()
                {
                    TableReference = new TableOriginInfo(ReceiptTable.TableMetadata.Name, pRegistrationReceipt.PkID)
                };

            ValidationDetails details = new ValidationDetails();

            if (pRegistrationReceipt.TotalCashflow != paymentSum)
            {
                // The fully-paid check below starts with fresh details, so this cashflow mismatch
                // is kept apart from it.
                details.AddExpectedAndCurrentValue(pRegistrationReceipt.TotalCashflow, paymentSum);
                AddValidationError("cashflow from cashflow-table does not match with totalCashflow from receipt-table", details, originRecepitTable, pRegistrationReceipt);
            }

            if (IDEAValidationHelper.ReceiptMustbeFullyPayed(pRegistrationReceipt))
            {
                // Tip positions are left out of the position turnover check, so tips are added
                // here to the amount the payments must cover. Example: a turnover of 20.00 and a
                // tip of 2.00 expect payments of 22.00, and payments of 20.00 give an error.
                decimal tipSum = pRegistrationReceipt.Positions.GetSumByType(PositionType.Tip);
                //reset details
                details = new ValidationDetails();
                details.AddExpectedAndCurrentValue(totalTurnOver + tipSum, paymentSum);

                // Partial receipts are exempt, because PaymentSumMustMatchTurnover is false only
                // for them.
                if (details.HasValueMissmatch() &&
                    PaymentSumMustMatchTurnover(pRegistrationReceipt))
                {
                    // A sum of zero or below is reported as having no cashflow entries at all, for
                    // example 0.00 against an expected 22.00.
                    if (paymentSum > decimal.Zero)
                    {    
                        AddValidationError("a receipt has to be fully payed. payment-sum of that receipt does not match the total turnover", details, originRecepitTable, pRegistrationReceipt);
                    }
                    else
                    {
                        AddValidationError("a receipt has to be fully payed. there are no entries in the cashflow table for that receipt", details, originRecepitTable, pRegistrationReceipt);
                    }
                 
                }
            }
            else if(IDEAValidationHelper.ReceiptMustHaveCashflowEntry(pRegistrationReceipt) && !CashflowTable.EntriesByFkReceiptExists(pRegistrationReceipt.PkID))
            {
                AddValidationError("Expected cashflow-entry for receipt. none exists", details, originRecepitTable, pRegistrationReceipt);
            }
        }

        private static bool PaymentSumMustMatchTurnover(ReceiptRow pRegistrationReceipt)
        {
            return pRegistrationReceipt.ReceiptType != ReceiptType.PartialReceipt;
        }

        /// <summary>
        /// Skips report receipts, then checks that receipts of types which need positions have
        /// some. It then compares TotalTurnover with the sum of the non-tip position values.
        /// </summary>
        private void ValidatedPositionsByReceipt(ReceiptRow pReceiptRow, ReceiptPositionTable pPositionTable)
        {
            if (pReceiptRow == null)
            {
                throw new ArgumentNullException("pReceiptRow");
            }

            if (pPositionTable == null)
            {
                throw new ArgumentNullException("pPositionTable");
            }

            if (pReceiptRow.ReceiptType == ReceiptType.AnyReport ||
                pReceiptRow.ReceiptType == ReceiptType.FinancialZ1)
            {
                //in any Report position currently not needed
                return;
            }

            DataOriginInfo originRecepitTable = new DataOriginInfo()
                {
                    TableReference = new TableOriginInfo(ReceiptTable.TableMetadata.Name, pReceiptRow.PkID)
                };

            ValidationDetails details = new ValidationDetails();

            List<PositionRow> positionRows = pPositionTable.GetPositionsByReceiptRow(pReceiptRow);

            if (IDEAValidationHelper.ReceiptMustHavePositions(pReceiptRow))
            {
                if (positionRows == null ||
                    positionRows.Count < 1)
                {
                    // Training receipts without positions only give a warning; other receipts of a
                    // type that needs positions give an error.
                    if (pReceiptRow.IsTraining)
                    {
                        AddValidationWarning("receipt from type " + pReceiptRow.ReceiptType +
                                             " has no positions. (warning, because the receipt is a training-receipt)",
                            details,
                            originRecepitTable, pReceiptRow);

                    }
                    else
                    {
                        AddValidationError("receipt from type " + pReceiptRow.ReceiptType + " has no positions.",
                            details,
                            originRecepitTable, pReceiptRow);
                    }
                }
            }

            // This runs even when the positions are missing, with a position turnover of 0. A
            // receipt with nonzero turnover and no positions therefore gets both the
            // missing-position report and a mismatch report.
            decimal totalTurnOver = pReceiptRow.TotalTurnover;
            decimal positionTurnOver = 0;
            if (positionRows != null)
            {
                // Example: positions of 10.00 and 5.00 plus a 2.00 tip sum to 15.00. A
                // TotalTurnover of 15.00 gives the OK info, and 17.00 gives a mismatch.
                foreach (PositionRow positionRow in positionRows)
                {
                    if (positionRow != null && PositionIsTurnoverRelevant(positionRow))
                    {
                        positionTurnOver = positionTurnOver + positionRow.Value;
                    }
                }
            }

            details.AddExpectedAndCurrentValue(totalTurnOver, positionTurnOver);

            if (details.HasValueMissmatch())
            {
                // Mismatches are errors, except for the receipt types that
                // TurnOverMustMatchPositionValues exempts, where they are only warnings.
                if (TurnOverMustMatchPositionValues(pReceiptRow))
                {
                    AddValidationError("TotalTurnover from receipt not match turnover from its positions.", details, originRecepitTable, pReceiptRow);
                }
                else
                {
                    AddValidationWarning("TotalTurnover from receipt not match turnover from its positions", details, originRecepitTable, pReceiptRow);
                }
            }
            else
            {
                details.AddExpectedAndCurrentValue(totalTurnOver, positionTurnOver);
                AddValidationInfo("turnover from receipt is matching with its positions. OK", details, originRecepitTable, pReceiptRow);
            }
        }

        /// <summary>
        /// Returns true for every receipt type except table splits, balance queries, balance
        /// changes, table merges and partial receipts. It returns false for a null row, so a
        /// mismatch for these becomes a warning.
        /// </summary>
        private static bool TurnOverMustMatchPositionValues(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
            {
                return false;
            }

            return pReceiptRow.ReceiptType != ReceiptType.TableSplit &&
                   pReceiptRow.ReceiptType != ReceiptType.TableBalanceQuery &&
                   pReceiptRow.ReceiptType != ReceiptType.TableBalanceChanged
                   && pReceiptRow.ReceiptType != ReceiptType.TableMerge &&
                   pReceiptRow.ReceiptType != ReceiptType.PartialReceipt;
        }

        /// <summary>
        /// Tips are left out here and added to the expected payment in ValidateReceiptCashflow
        /// instead. The parameter is not checked for null, and the caller filters out null rows.
        /// </summary>
        private static bool PositionIsTurnoverRelevant(PositionRow pReceiptPosition)
        {
            if (pReceiptPosition.PositionType == PositionType.Tip)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For taxable receipts, sums the receipt-level tax rows and compares that sum with the
        /// receipt's IncludingTaxes. The comparison is made once in detail when position-level tax
        /// rows exist, and once in general.
        /// </summary>
        private void ValidateTaxesByReceiptRow(ReceiptRow pRegistrationReceiptRow, TaxesTable pTaxTable)
        {
            if (pRegistrationReceiptRow == null)
            {
                throw new ArgumentNullException("pRegistrationReceiptRow");
            }

            if (pTaxTable == null)
            {
                throw new ArgumentNullException("pTaxTable");
            }

            if (pRegistrationReceiptRow.IsTaxableReceipt == false)
            {
                //nothing to do here, receipt has no taxes
                return;
            }

            decimal taxFromRegistryReceiptTable = pRegistrationReceiptRow.IncludingTaxes;

            DataOriginInfo originRecepitTable = new DataOriginInfo()
                {
                    TableReference = new TableOriginInfo(ReceiptTable.TableMetadata.Name, pRegistrationReceiptRow.PkID)
                };

            ValidationDetails details = new ValidationDetails();

            if (pRegistrationReceiptRow.ReceiptType == ReceiptType.AnyReport)
            {
                throw new NotImplementedException();
            }

            List<TaxRow> taxesByReceiptNumber = pTaxTable.GetTaxesByReceiptRow(pRegistrationReceiptRow, TaxRowOriginType.ReceiptTax);
            decimal taxesFromTable = IDEAValidationHelper.SumupTaxAmounts(taxesByReceiptNumber);

            // Position-level tax rows are looked at only when the receipt-level rows add up to
            // something other than zero. If there are none, an info notes that the positions carry
            // no tax data.
            if (taxesFromTable != decimal.Zero)
            {
                List<TaxRow> taxesByReceiptNumberPositionTax = pTaxTable.GetTaxesByReceiptRow(pRegistrationReceiptRow, TaxRowOriginType.PositionTax);

                if (taxesByReceiptNumberPositionTax == null || taxesByReceiptNumberPositionTax.Count < 1)
                {
                    details.AddExpectedAndCurrentValue(taxesFromTable, 0);
                    AddValidationInfo("the positions of the receipt have no tax-information to calculate the receipt-taxes", details, originRecepitTable, pRegistrationReceiptRow);
                }
                else
                {
                    //reset details
                    details = new ValidationDetails();
                    details.AddExpectedAndCurrentValue(taxesFromTable, taxFromRegistryReceiptTable);

                    if (details.HasValueMissmatch())
                    {
                        AddValidationError("Including taxes in receipt-table does not match with tax-amounts in taxe-table", details, originRecepitTable, pRegistrationReceiptRow);
                    }
                    else
                    {
                        AddValidationInfo("Including taxes in receipt-table matches with tax-amounts in taxe-table -> OK", details, originRecepitTable, pRegistrationReceiptRow);
                    }
                }
            }

            // This comparison runs for each taxable receipt that gets this far, even when the
            // receipt-level tax sum is zero, so an IncludingTaxes of 3.80 with no receipt-tax rows
            // gives an error here. Example: rows of 1.90 and 1.90 against 3.80 give the OK info.
            if (taxFromRegistryReceiptTable != taxesFromTable)
            {
                details.AddExpectedAndCurrentValue(taxFromRegistryReceiptTable, taxesFromTable);
                AddValidationError("Taxes from receipt-table not match with tax-table.", details, originRecepitTable, pRegistrationReceiptRow);
            }
            else
            {
                details.AddExpectedAndCurrentValue(taxFromRegistryReceiptTable, taxesFromTable);
                AddValidationInfo("taxes from receipt-table are matching with tax-table. OK", details, originRecepitTable, pRegistrationReceiptRow);
            }
        }
    }
}
