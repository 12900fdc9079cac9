/*
 * Validates the tax table in two passes over its rows. The first pass checks each row on its own
 * with IDEAValidationHelper.DoTaxValidation. A row that fails is classed as corrupt, tax-free with
 * a tax amount, a one-cent rounding difference, or a real mismatch. The second pass treats a row
 * as the sum of the rows whose BelongsToPkID points to it and compares its gross with the
 * aggregate of those rows. Only the first pass drives the progress display.
 */
using System;
using System.Linq;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    public class TaxTableValidationTest : AMDIDEAValidationTest
    {
        /// <summary>
        /// Read from the model once at construction; a null table makes both passes return at once.
        /// </summary>
        private TaxesTable TaxesTable { get; set; }

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="pModel"></param>
        public TaxTableValidationTest(EVVAVEXDataModel pModel) : base("Taxtable-Validation-Test", "Checks consistency of tax-table")
        {
            if(pModel == null)
            {
                throw new ArgumentNullException(nameof(pModel));
            }

            this.TaxesTable = pModel.Taxes;
        }

        public override void DoValidation()
        {
            this.ValidateAtomicRates();
            this.DoRegressionOnTaxTable();      //i.e. each sum of stuff, need to be sum of sum of taxes
        }

        private void ValidateAtomicRates()
        {
            if(this.TaxesTable == null || this.TaxesTable.Rows == null)
            {
                return;
            }

            // The total includes null entries, matching the one progress step taken on each loop
            // pass.
            this.InitMainProcess("Taxtable-validation", this.TaxesTable.Rows.Count);
            foreach (TaxRow row in this.TaxesTable.Rows)
            {
                this.ReportMainProgress(1);
                this.IncreaseValidatedElementCount();
                if(row == null)
                {
                    continue;
                }

                // Rows that pass this check produce no message; only failing rows are classified
                // below.
                bool taxValidationOk = IDEAValidationHelper.DoTaxValidation(row.GrossAmount, row.NetAmount, row.TaxAmount, row.Rate);
                if(!taxValidationOk)
                {
                    // The origin records both the position in the list and the primary key of the
                    // row.
                    DataOriginInfo dataOriginInfo = new DataOriginInfo()
                    {
                        IndexReference = this.TaxesTable.Rows.IndexOf(row),
                        TableReference = new TableOriginInfo(this.TaxesTable.TableMetadata.Name, row.PkID)
                    };
                    ValidationDetails validationDetails = new ValidationDetails();
                    // A corrupt row gets a warning instead of an error and skips the rate
                    // analysis.
                    if (row.IsCorrupt)
                    {
                        string message = $"tax-row is inconsistent, maybe because the row is corrupt. Values (gross {row.GrossAmount}, net {row.NetAmount}, tax {row.TaxAmount}, rate {row.Rate})";
                        this.AddValidationWarning(message, new ValidationDetails(), dataOriginInfo);
                        continue;
                    }

                    // Rate and tax both zero describes a tax-free row, so the failed check is not
                    // reported.
                    if(row.Rate == decimal.Zero && row.TaxAmount == decimal.Zero)
                    {
                        //nothing
                    }
                    else
                    {
                        //check iwould produce an exception, if rate was 0, because dividing by zero
                        if(row.Rate == decimal.Zero)
                        {
                            if(row.TaxAmount != decimal.Zero)
                            {
                                this.AddValidationError($"Taxrate is declared as taxFree but taxamount is set", new ValidationDetails(), dataOriginInfo);
                            }
                        }
                        else
                        {
                            // Recomputes the row from its own values; only the tax amount of the
                            // result is compared.
                            var recalculated = IDEAValidationHelper.CalculateTaxrate(row.GrossAmount, row.NetAmount, row.TaxAmount, row.Rate, row.DateTime, row.DataOrigin, row.Clerk);
                            string message = $"Taxrow has inconsistent values (gross {row.GrossAmount}, net {row.NetAmount}, tax {row.TaxAmount}, rate {row.Rate})";
                            decimal diff = row.TaxAmount - recalculated.TaxAmount;
                            // The one-cent band is inclusive. A stored tax of 1.90 against a
                            // recalculated 1.89 gives a diff of 0.01 and a warning, while 1.92
                            // against 1.89 gives 0.03 and an error.
                            if(diff >= -0.01m && diff <= 0.01m)     //difference is at most one cent
                            {
                                message += "This could be a rounding issue due to the programming of the machine (difference = 1cent)";
                                validationDetails.AddExpectedAndCurrentValue(recalculated.TaxAmount, row.TaxAmount);
                                this.AddValidationWarning(message, pDetails: validationDetails, pOrigin: dataOriginInfo);    
                            }
                            else
                            {
                                validationDetails.AddExpectedAndCurrentValue(recalculated.TaxAmount, row.TaxAmount);
                                this.AddValidationError(message, pDetails: validationDetails, pOrigin: dataOriginInfo);    
                            }
                        }
                    }
                }
            }
            this.ReportProcessEnded();
        }

        /// <summary>
        /// Has no progress reporting of its own and runs after the process of ValidateAtomicRates
        /// has ended.
        /// </summary>
        private void DoRegressionOnTaxTable()
        {
            if(this.TaxesTable == null || this.TaxesTable.Rows == null)
            {
                return;
            }

            
            foreach (TaxRow row in this.TaxesTable.Rows)
            {
                if(row == null)
                {
                    continue;
                }

                DataOriginInfo dataOriginInfo = new DataOriginInfo()
                {
                    TableReference = new TableOriginInfo(this.TaxesTable.TableMetadata.Name, row.PkID)
                };
                ValidationDetails vd = new ValidationDetails();


                // Rows whose BelongsToPkID equals this row's key are treated as the parts of its
                // sum. A row without parts gets only an info entry, so every leaf row adds one
                // message.
                var containingRows = this.TaxesTable.GetRowsByBelongsToPkID(row.PkID);
                if(containingRows == null || containingRows.Count < 1)
                {
                    string message = "Taxrow is not belonging to anything. There is no sum to check.";
                    this.AddValidationInfo(message, new ValidationDetails(), dataOriginInfo);
                    continue;
                }

                var calculatedRows = IDEAValidationHelper.AggregateTaxRows(containingRows);
                // For a corrupt row the expected gross falls back to zero when aggregation returns
                // null, and no error is raised.
                if (row.IsCorrupt)
                {
                    decimal expected = default(decimal);
                    if(calculatedRows != null)
                    {
                        expected = calculatedRows.GrossAmount;
                    }
                    vd.AddExpectedAndCurrentValue(expected, row.GrossAmount);
                    this.AddValidationWarning("cannot recalculate taxes (Expected value is gross-amount), because a row was corrupt. please check the values manually",
                        pDetails: vd,
                        pOrigin: dataOriginInfo);
                    continue;
                }

                ValidationDetails valDetail = new ValidationDetails();
                // Only the gross amounts decide the outcome; the tax amounts are recorded for the
                // info message but never checked for a mismatch.
                valDetail.AddExpectedAndCurrentValue(calculatedRows.GrossAmount, row.GrossAmount);
                if (valDetail.HasValueMissmatch())
                {
                    this.AddValidationError("Containing rows do not lead to the sum of the row", valDetail, dataOriginInfo);
                }
                else
                {
                    vd.AddExpectedAndCurrentValue(calculatedRows.TaxAmount, row.TaxAmount);
                    this.AddValidationInfo("Tax row matching expected values", vd, dataOriginInfo);
                }
            }
        }
    }
}
