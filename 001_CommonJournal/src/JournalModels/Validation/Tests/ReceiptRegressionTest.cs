/*
 * Checks every receipt row against the position, tax and cashflow tables and reports each finding
 * as an info, warning or error tied to that receipt's row. The constructor reads the four tables
 * from the model. DoValidation then takes each receipt row and runs three checks in a fixed order:
 * the position sum, then the taxes, then the cashflow. Each check builds its own origin info and
 * details, so none depends on another's result. A table that is null when a check runs makes that
 * check throw ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using Common_Journal.JournalModels.Tables.Report;
using Common_Journal.JournalModels.Tables.Report.General;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Validation.Tests
{
    public class ReceiptRegressionTest : AMDIDEAValidationTest
    {
        /// <summary>
        /// A null model throws at once. The four table references are read from the model here, so
        /// the checks later use whatever the model held at construction.
        /// </summary>
        public ReceiptRegressionTest(EVVAVEXDataModel pModel) : base("ReceiptRegressionTest", "Tries to calculate the total-Sums of receipts based on its positions and validates taxes, also some receipts has to be fully payed")
        {
            if (pModel == null)
                throw new ArgumentNullException("pModel");

            ReceiptTable = pModel.ReceiptTable;
            TaxTable = pModel.Taxes;
            PositionTable = pModel.PositionTable;
            CashflowTable = pModel.Cashflow;
        }

        /// <summary>
        /// This is the table DoValidation passes to the cashflow check. That check also reads this
        /// property directly when it looks for cashflow entries.
        /// </summary>
        public CashFlowTable CashflowTable { get; set; }
        ReceiptPositionTable PositionTable { get; set; }
        TaxesTable TaxTable { get; set; }


        ReceiptTable ReceiptTable { get; set; }

        public override void DoValidation()
        {
            if (ReceiptTable != null && ReceiptTable.Rows != null)
            {
                // The total passed here is the row count, which matches the single
                // ReportMainProgress(1) call made for each row.
                InitMainProcess("Receipt-table regression", ReceiptTable.Rows.Count);

                foreach (ReceiptRow row in ReceiptTable.Rows)
                {
                    ReportMainProgress(1);
                    IncreaseValidatedElementCount(1);

                    // Each receipt is counted once and gets all three checks, so its messages come
                    // in this order: positions, taxes, cashflow.
                    ValidatedPositionsByReceipt(row, PositionTable);
                    ValidateTaxesByReceiptRow(row, TaxTable);
                    ValidateReceiptCashflow(row, CashflowTable);
                }
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// Compares the receipt's stored TotalCashflow with the payments summed from the cashflow
        /// table. It then either requires the payments to cover turnover plus tips, or, for
        /// receipts that need no full payment, requires only that a cashflow entry exists.
        /// </summary>
        private void ValidateReceiptCashflow(ReceiptRow pRegistrationReceipt, CashFlowTable pCashflowTable)
        {
            if (pRegistrationReceipt == null)
                throw new ArgumentNullException("pRegistrationReceipt");

            if (pCashflowTable == null)
                throw new ArgumentNullException("pCashflowTable");

            decimal recordedTurnover = pRegistrationReceipt.TotalTurnover;
            // Payments are found by the receipt's PkID used as a foreign key in the cashflow
            // table.
            decimal recordedPaymentSum = pCashflowTable.GetTotalPaymentSumByReceiptFK(pRegistrationReceipt.PkID);

            DataOriginInfo orgInfo = new DataOriginInfo(){TableReference = new General.OriginInfo.TableOriginInfo(this.ReceiptTable.TableName, pRegistrationReceipt.PkID, 0)};
            ValidationDetails valDetails = new ValidationDetails();

            // The fully-paid check below starts with fresh details, so this cashflow mismatch
            // is kept apart from it.
            if (pRegistrationReceipt.TotalCashflow != recordedPaymentSum)
            {
                valDetails.AddExpectedAndCurrentValue(pRegistrationReceipt.TotalCashflow, recordedPaymentSum);
                AddValidationError("cashflow from cashflow-table does not match with totalCashflow from receipt-table", valDetails, orgInfo, pRegistrationReceipt);
            }

            if (IDEAValidationHelper.ReceiptMustbeFullyPayed(pRegistrationReceipt))
            {
                // Tips are left out of the turnover (see PositionIsTurnoverRelevant), so they are
                // added back to get the expected payment. Example: turnover 20.00 and a 2.00 tip
                // give 22.00; a payment sum of 22.00 raises no error. The tips are summed from the
                // receipt's own Positions, not from PositionTable.
                decimal tipSum = pRegistrationReceipt.Positions.GetSumByType(PositionType.Tip);
                valDetails = new ValidationDetails();
                valDetails.AddExpectedAndCurrentValue(recordedTurnover + tipSum, recordedPaymentSum);
                // Partial receipts skip this report even when the amounts differ, because
                // PaymentSumMustMatchTurnover is false only for them.
                if (valDetails.HasValueMissmatch() && PaymentSumMustMatchTurnover(pRegistrationReceipt) == true)
                {
                    // The message depends on the sign of the payment sum. A sum of zero or below
                    // gets the "no entries" text, even if entries exist with a negative total.
                    if (recordedPaymentSum > 0.0m)
                    {
                        AddValidationError("a receipt has to be fully payed. payment-sum of that receipt does not match the total turnover", valDetails, orgInfo, pRegistrationReceipt);
                    }
                    else
                    {
                        AddValidationError("a receipt has to be fully payed. there are no entries in the cashflow table for that receipt", valDetails, orgInfo, pRegistrationReceipt);
                    }
                }
            }
            else
            {
                // Receipts that need no full payment may still need at least one cashflow entry.
                // Only whether an entry exists is checked here, not its amount.
                if (IDEAValidationHelper.ReceiptMustHaveCashflowEntry(pRegistrationReceipt) == true)
                {
                    if (CashflowTable.EntriesByFkReceiptExists(pRegistrationReceipt.PkID) == false)
                    {
                        // valDetails here still holds the TotalCashflow mismatch pair if the first
                        // check reported one, and is empty otherwise.
                        AddValidationError("Expected cashflow-entry for receipt. none exists", valDetails, orgInfo, pRegistrationReceipt);
                    }
                }
            }
        }

        /// <summary>
        /// True for every receipt type except PartialReceipt.
        /// </summary>
        private static bool PaymentSumMustMatchTurnover(ReceiptRow pRegistrationReceipt)
        {
            bool paymentSumMustMatchTurnover = pRegistrationReceipt.ReceiptType != ReceiptType.PartialReceipt; ;
            return paymentSumMustMatchTurnover;
        }

        /// <summary>
        /// Sums the values of the receipt's non-tip positions and compares the total with the
        /// receipt's TotalTurnover. The result is an error, or a warning for the types
        /// TurnOverMustMatchPositionValues excludes.
        /// </summary>
        private void ValidatedPositionsByReceipt(ReceiptRow pReceiptRow, ReceiptPositionTable pPositionTable)
        {
            if (pReceiptRow == null)
                throw new ArgumentNullException("pReceiptRow");

            if (pPositionTable == null)
                throw new ArgumentNullException("pPositionTable");

            // Report-type receipts are skipped here without any message.
            if (pReceiptRow.ReceiptType == ReceiptType.AnyReport || pReceiptRow.ReceiptType == ReceiptType.FinancialZ1)
            {
                return;
            }

            DataOriginInfo orgInfo = new DataOriginInfo()
            {
                TableReference = new General.OriginInfo.TableOriginInfo(ReceiptTable.TableName, pReceiptRow.PkID, 0)
            };

            ValidationDetails valDetails = new ValidationDetails();

            List<PositionRow> positions = pPositionTable.GetPositionsByReceiptRow(pReceiptRow);

            // A missing position list is reported here, but the sum below still runs. With no
            // positions the sum is 0, so a receipt with nonzero turnover also gets a mismatch
            // message.
            if (IDEAValidationHelper.ReceiptMustHavePositions(pReceiptRow))
            {
                if (positions == null || positions.Count < 1)
                {
                    if (pReceiptRow.IsTraining == true)
                    {
                        AddValidationWarning("receipt from type " + pReceiptRow.ReceiptType + " has no positions. (warning, because the receipt is a training-receipt)", valDetails, orgInfo, pReceiptRow);

                    }
                    else
                    {
                        AddValidationError("receipt from type " + pReceiptRow.ReceiptType + " has no positions.", valDetails, orgInfo, pReceiptRow);
                    }


                }
            }

            decimal tovInReport = pReceiptRow.TotalTurnover;

            decimal tovByPositions = 0.0m;

            // A null list leaves the sum at 0.
            if (positions != null)
            {
                foreach (PositionRow position in positions)
                {
                    // Example: positions of 10.00 and 5.00 plus a 2.00 tip give 15.00, which is
                    // compared with TotalTurnover.
                    if (position != null && PositionIsTurnoverRelevant(position))
                    {
                        tovByPositions += position.Value;
                    }
                }
            }

            valDetails.AddExpectedAndCurrentValue(tovInReport, tovByPositions);
            if (valDetails.HasValueMissmatch())
            {
                // For table split, balance and merge receipts and for partial receipts, a mismatch
                // is only a warning.
                if (TurnOverMustMatchPositionValues(pReceiptRow) == false)
                {
                    AddValidationWarning("TotalTurnover from receipt not match turnover from its positions", valDetails, orgInfo, pReceiptRow);
                }
                else
                {
                    AddValidationError("TotalTurnover from receipt not match turnover from its positions.", valDetails, orgInfo, pReceiptRow);
                }
            }
            else
            {
                valDetails.AddExpectedAndCurrentValue(tovInReport, tovByPositions);
                AddValidationInfo("turnover from receipt is matching with its positions. OK", valDetails, orgInfo, pReceiptRow);
            }
        }

        /// <summary>
        /// Returns false for a null row and for the table split, balance query, balance changed,
        /// merge and partial receipt types, and true for all other types.
        /// </summary>
        private static bool TurnOverMustMatchPositionValues(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
                return false;

            return pReceiptRow.ReceiptType != ReceiptType.TableSplit && 
                pReceiptRow.ReceiptType != ReceiptType.TableBalanceQuery && 
                pReceiptRow.ReceiptType != ReceiptType.TableBalanceChanged
                 && pReceiptRow.ReceiptType != ReceiptType.TableMerge &&
                 pReceiptRow.ReceiptType != ReceiptType.PartialReceipt;
        }

        /// <summary>
        /// Only tips are left out of turnover. Every other position type counts, and null positions
        /// are filtered by the caller.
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
        /// Compares the receipt's IncludingTaxes with the sum of its receipt-level tax rows in the
        /// tax table. Receipts not marked taxable are skipped.
        /// </summary>
        private void ValidateTaxesByReceiptRow(ReceiptRow pRegistrationReceiptRow, TaxesTable pTaxTable)
        {
            if (pRegistrationReceiptRow == null)
                throw new ArgumentNullException("pRegistrationReceiptRow");

            if (pTaxTable == null)
                throw new ArgumentNullException("pTaxTable");

            if (pRegistrationReceiptRow.IsTaxableReceipt == false)
                return;

            decimal totalTaxesFromReceiptRow = pRegistrationReceiptRow.IncludingTaxes;

            DataOriginInfo orgInfo = new DataOriginInfo()
            {
                TableReference = new General.OriginInfo.TableOriginInfo(ReceiptTable.TableName, pRegistrationReceiptRow.PkID, 0)
            };

            ValidationDetails valDetails = new ValidationDetails();

            if (pRegistrationReceiptRow.ReceiptType == ReceiptType.AnyReport)
            {
                throw new NotImplementedException();
            }

            // Receipt-level tax rows (ReceiptTax) give the amount that is compared. Position-level
            // rows (PositionTax) are fetched below only to see whether any exist.
            List<TaxRow> taxesInTaxTable = pTaxTable.GetTaxesByReceiptRow(pRegistrationReceiptRow, TaxRowOriginType.ReceiptTax);
            decimal sumofTaxesInTaxTable = IDEAValidationHelper.SumupTaxAmounts(taxesInTaxTable);

            // When the receipt-level tax sum is zero, this block is skipped and only the final
            // comparison below runs.
            if (sumofTaxesInTaxTable != 0.0m)
            {
                List<TaxRow> taxesByPositions = pTaxTable.GetTaxesByReceiptRow(pRegistrationReceiptRow, TaxRowOriginType.PositionTax);
                if (taxesByPositions == null || taxesByPositions.Count < 1)
                {
                    valDetails.AddExpectedAndCurrentValue(sumofTaxesInTaxTable, 0.0m);
                    AddValidationInfo("the positions of the receipt have no tax-information to calculate the receipt-taxes", valDetails, orgInfo, pRegistrationReceiptRow);
                }
                else
                {
                    // Fresh details, so this message carries only the sum and IncludingTaxes pair.
                    valDetails = new ValidationDetails();
                    valDetails.AddExpectedAndCurrentValue(sumofTaxesInTaxTable, totalTaxesFromReceiptRow);
                    if (valDetails.HasValueMissmatch())
                    {
                        AddValidationError("Including taxes in receipt-table does not match with tax-amounts in taxe-table", valDetails, orgInfo, pRegistrationReceiptRow);
                    }
                    else
                    {
                        AddValidationInfo("Including taxes in receipt-table matches with tax-amounts in taxe-table -> OK", valDetails, orgInfo, pRegistrationReceiptRow);
                    }
                }
            }

            // This comparison runs in every case. It compares the same two values as the block
            // above, so a nonzero mismatch with position taxes present is reported twice. Example:
            // IncludingTaxes 1.90 against a tax sum of 1.80 gives errors here and above.
            // valDetails may already hold a pair added above.
            if (totalTaxesFromReceiptRow != sumofTaxesInTaxTable)
            {
                valDetails.AddExpectedAndCurrentValue(totalTaxesFromReceiptRow, sumofTaxesInTaxTable);
                AddValidationError("Taxes from receipt-table not match with tax-table.", valDetails, orgInfo, pRegistrationReceiptRow);
            }
            else
            {
                valDetails.AddExpectedAndCurrentValue(totalTaxesFromReceiptRow, sumofTaxesInTaxTable);
                AddValidationInfo("taxes from receipt-table are matching with tax-table. OK", valDetails, orgInfo, pRegistrationReceiptRow);
            }

        }
    }
}
