/*
 * Validates the tax table in two passes over its rows, both run by DoValidation in a fixed order.
 * The first pass checks each row's gross, net, tax and rate values with
 * IDEAValidationHelper.DoTaxValidation. It reports only rows that fail, splitting them into
 * warnings and errors, with a 0.01 tolerance for rounding. The second pass compares each row with
 * the aggregate of the rows that belong to it. Only the first pass reports progress and counts
 * validated rows.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Validation.Tests
{
    public class TaxTableValidationTest : AMDIDEAValidationTest
    {
        TaxesTable TaxesTable { get; set; }

        public TaxTableValidationTest(EVVAVEXDataModel pModel)
            : base("Taxtable-Validation-Test", "Checks consistency of tax-table")
        {
            if (pModel == null)
                throw new ArgumentNullException("pModel");

            // A null model was rejected above. Only the tax table is read from the model.
            TaxesTable = pModel.Taxes;
        }

        public override void DoValidation()
        {
            ValidateAtomicRates();
            DoRegressionOnTaxTable();
        }

        /// <summary>
        /// Rows that pass DoTaxValidation produce no message. Null rows are counted but skipped.
        /// </summary>
        private void ValidateAtomicRates()
        {
            if (TaxesTable == null || TaxesTable.Rows == null)
                return;

            InitMainProcess("Taxtable-validation", TaxesTable.Rows.Count);

            foreach (TaxRow taxRow in TaxesTable.Rows)
            {
                ReportMainProgress(1);
                IncreaseValidatedElementCount(1);

                if (taxRow != null)
                {

                    if (!IDEAValidationHelper.DoTaxValidation(taxRow.GrossAmount, taxRow.NetAmount, taxRow.TaxAmount, taxRow.Rate))
                    {

                        // IndexReference gives the row's position in Rows as found by IndexOf.
                        // TableReference identifies the row by its PkID.
                        DataOriginInfo orgInfo = new DataOriginInfo()
                        {
                            IndexReference = TaxesTable.Rows.IndexOf(taxRow),
                            TableReference = new General.OriginInfo.TableOriginInfo(TaxesTable.TableName, taxRow.PkID, 0)
                        };

                        ValidationDetails valDetails = new ValidationDetails();

                        if (taxRow.IsCorrupt == true)
                        {
                            // Corrupt rows get a warning that shows their values in the text, with
                            // no expected and current pair.
                            string msg = "tax-row is inconsistent, maybe because the row is corrupt. Values (gross " + taxRow.GrossAmount + ", net " + taxRow.NetAmount + ", tax " + taxRow.TaxAmount + ", rate " + taxRow.Rate + ")";
                            AddValidationWarning(msg, new ValidationDetails(), orgInfo, taxRow);
                        }
                        else
                        {
                            // Itemized rows that fail the check produce no message. A rate of 0 is
                            // reported only when a tax amount is set, so a failing tax-free row
                            // with zero tax is also silent.
                            if (taxRow.Type != Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRowType.IsItemized)
                            {
                                if (taxRow.Rate == 0)
                                {
                                    if (taxRow.TaxAmount != 0)
                                    {
                                        AddValidationError("Taxrate is declared as taxFree but taxamount is set", new ValidationDetails(), orgInfo, taxRow);
                                    }
                                }
                                else
                                {
                                    // The helper recomputes the row from its own values. Only the
                                    // TaxAmount of the result is used below.
                                    TaxRow expectedValues = IDEAValidationHelper.CalculateTaxrate(taxRow.GrossAmount, taxRow.NetAmount, taxRow.TaxAmount, taxRow.Rate, taxRow.DateTime, taxRow.DataOrigin, taxRow.Clerk);

                                    string msg = "Taxrow has inconsistent values (gross " + taxRow.GrossAmount + ", net " + taxRow.NetAmount + ", tax " + taxRow.TaxAmount + ", rate " + taxRow.Rate + ")";

                                    // Sometimes the machine will calculate the rates with rounded values (which leads to diffs)
                                    decimal expectedcalculationDiff = taxRow.TaxAmount - expectedValues.TaxAmount;
                                    // The tolerance includes both ends. Example: a row tax of 1.90
                                    // against an expected 1.91 gives -0.01 and a warning, while
                                    // 1.88 gives -0.03 and an error.
                                    if (expectedcalculationDiff >= -0.01m && expectedcalculationDiff <= 0.01m)
                                    {
                                        msg += "This could be a rounding issue due to the programming of the machine (difference = 1cent)";
                                        valDetails.AddExpectedAndCurrentValue(expectedValues.TaxAmount, taxRow.TaxAmount);
                                        AddValidationWarning(msg, valDetails, orgInfo, taxRow);
                                    }
                                    else
                                    {
                                        valDetails.AddExpectedAndCurrentValue(expectedValues.TaxAmount, taxRow.TaxAmount);
                                        AddValidationError(msg, valDetails, orgInfo, taxRow);
                                    }
                                }
                            }
                        }

                    }
                }
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// Second pass, with no progress reporting. Each non-null row is compared with the
        /// aggregate of the rows whose parent reference points at its PkID.
        /// </summary>
        private void DoRegressionOnTaxTable()
        {
            if (TaxesTable == null || TaxesTable.Rows == null)
                return;

            foreach (TaxRow taxRow in TaxesTable.Rows)
            {
                if (taxRow != null)
                {
                    DataOriginInfo orgInfo = new DataOriginInfo()
                    {
                        TableReference = new General.OriginInfo.TableOriginInfo(TaxesTable.TableName, taxRow.PkID, 0)
                    };

                    ValidationDetails valDetails = new ValidationDetails();

                    List<TaxRow> taxRowsByFkReference = TaxesTable.GetRowsByBelongsToPkID(taxRow.PkID);

                    // Rows that no other row points to get an info message and are skipped. This
                    // applies to every row without children.
                    if (taxRowsByFkReference == null || taxRowsByFkReference.Count < 1)
                    {
                        string msg = "Taxrow is not belonging to anything. There is no sum to check.";
                        AddValidationInfo(msg, new ValidationDetails(), orgInfo, taxRow);
                        continue;
                    }

                    TaxRow sumedTaxValues = IDEAValidationHelper.AggregateTaxRows(taxRowsByFkReference);

                    // For corrupt rows the expected gross is the aggregate's gross, or 0 when the
                    // aggregate is null, and only a warning is written.
                    if (taxRow.IsCorrupt == true)
                    {
                        decimal expectedValue = 0;
                        if (sumedTaxValues != null)
                            expectedValue = sumedTaxValues.GrossAmount;

                        valDetails.AddExpectedAndCurrentValue(expectedValue, taxRow.GrossAmount);
                        AddValidationWarning("cannot recalculate taxes (Expected value is gross-amount), because a row was corrupt. please check the values manually", valDetails, orgInfo, taxRow);
                    }
                    else
                    {
                        // A match is decided on gross amount alone. On a match, the info message
                        // shows the tax amounts instead, so a tax difference there is not reported
                        // as an error.
                        ValidationDetails valueChecker = new ValidationDetails();
                        valueChecker.AddExpectedAndCurrentValue(sumedTaxValues.GrossAmount, taxRow.GrossAmount);

                        if (valueChecker.HasValueMissmatch())
                        {
                            AddValidationError("Containing rows do not lead to the sum of the row", valueChecker, orgInfo, taxRow);
                        }
                        else
                        {
                            valDetails.AddExpectedAndCurrentValue(sumedTaxValues.TaxAmount, taxRow.TaxAmount);
                            AddValidationInfo("Tax row matching expected values", valDetails, orgInfo, taxRow);
                        }
                    }
                }
            }
        }
    }
}
