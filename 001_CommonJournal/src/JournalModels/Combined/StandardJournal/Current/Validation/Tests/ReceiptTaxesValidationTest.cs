/*
 * For each taxable receipt with a tax list, checks three things. First, each tax-rate entry has
 * its net and tax amounts resolved. Second, each taxable position's amount equals its own tax
 * gross total. Third, the receipt's positions total equals the gross total of its tax list.
 * Entries with a zero rate whose gross differs from net are errors that include a presumed rate. A
 * mismatch of the totals is an error except for balance and partial receipts. Every list entry is
 * counted as validated, including receipts that are not taxable or have no tax list.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    /// <summary>
    /// StandardJournal-validation-test for testing tax-calculation (values if all are given and if calculatin is correct)
    /// </summary>
    public class ReceiptTaxesValidationTest:AStandardJournalValidationTest
    {
        /// <summary>
        /// The message prefix for a position mismatch. The 1-based position number and the position
        /// text are appended to it.
        /// </summary>
        private const string POSITION_VALUE_TAX_MISSMATCH_MESSAGE = "Position-value does not match with tax-value from position";

        public ReceiptTaxesValidationTest(StandardJournal pStandardJournal): base(pStandardJournal, "Receipt-taxes-validation","")
        {
            
        }

        public override void DoValidation()
        {
            // Runs before the null check, so the ReportProcessEnded call after the if block is
            // paired with it on every path.
            InitMainProcess(AppliedTestName, GetReceiptCount());

            if (Model != null && Model.Receipts != null)
            {

                foreach (AReceipt receipt in Model.Receipts)
                {
                    // Progress is never reported here. The process end is reported once, after
                    // the loop.
                    IncreaseValidatedElementCount(1);

                    if (receipt != null && receipt.Header != null)
                    {
                        // Built from the header's date-time and number plus the receipt's list
                        // index. This one instance is shared by every finding for this receipt.
                        DataOriginInfo dataOriginInfo=new DataOriginInfo()
                        {
                            ReceiptReference = new ReceiptReference(receipt.Header.DateTime,receipt.Header.ReceiptNumber),
                            IndexReference = Model.Receipts.IndexOf(receipt)
                        };

                        // Stays 0 when the receipt has no position list, so the final comparison
                        // then sets 0 against the tax gross total.
                        decimal positionsTotal = 0;

                        if (receipt is TaxableReceipt)
                        {
                            TaxableReceipt taxable = receipt as TaxableReceipt;

                            if (taxable.Taxes != null)
                            {
                                TaxrateList taxrateList = taxable.Taxes;
                                // Computed once before the rate loop and used only in the final
                                // total comparison.
                                decimal totalTaxAmount = taxrateList.GetTotalGrossAmount();

                                if (taxrateList != null)
                                {
                                    foreach (RegistrationReceiptTaxRate rate in taxrateList)
                                    {
                                        ValidationDetails detailsInner = new ValidationDetails();

                                        if (rate != null)
                                        {
                                            // ReSharper disable once RedundantCheckBeforeAssignment
                                            if (rate.Rate != 0 && rate.GrossAmount != 0)
                                            {

                                                // The constructor builds 7 × 10^-2, i.e. 0.07. The
                                                // absolute gross amount is compared with it, so a
                                                // gross of -0.05 gets a warning and the loop moves
                                                // on to the next rate.
                                                decimal calcLimit = new decimal(7, 0, 0, false, 2); //the amount to calculate with has to be at least 0,07 EUR so that a calculation is even possible

                                                decimal forCalc = rate.GrossAmount;
                                                if (forCalc < 0)
                                                {
                                                    forCalc = forCalc * -1;
                                                }

                                                if (forCalc <= calcLimit)
                                                {
                                                    AddValidationWarning("Amount is too low to calculate a taxAmount", detailsInner, dataOriginInfo);
                                                    continue;
                                                }

                                                // A non-zero rate with a usable gross needs both a
                                                // net amount and a tax amount. If either is 0, that
                                                // is an error.
                                                if (rate.NetAmount == 0 || rate.TaxAmount == 0)
                                                {
                                                    AddValidationError("Taxrate is not resolved", detailsInner, dataOriginInfo, receipt);
                                                }
                                            }

                                            // A zero rate with gross equal to net counts as
                                            // tax-free and gives no finding. For example, gross 10
                                            // and net 10 pass, while gross 11.90 and net 10 are an
                                            // error.
                                            if (rate.Rate == 0 && rate.GrossAmount != rate.NetAmount)
                                            {
                                                string error = "Taxrate " + rate.TaxID +" is not set: ";
                                                decimal presumedTaxrate = rate.GetPresumedTaxRate();
                                                
                                                if (presumedTaxrate != 0)
                                                {
                                                    error = error + "presumed as " + presumedTaxrate + "%";
                                                }
                                                else
                                                {
                                                    error += "cannot be presumed";
                                                }

                                                // Expected is the presumed rate, or 0 when none
                                                // could be presumed; current is the stored rate,
                                                // which is 0 on this path.
                                                detailsInner.AddExpectedAndCurrentValue(presumedTaxrate,rate.Rate);
                                                AddValidationError(error , detailsInner, dataOriginInfo, receipt);
                                            }
                                        }
                                    }
                                }

                               

                                if (taxable.Positions != null)
                                {
                                    positionsTotal = taxable.Positions.GetTotalAmount();

                                    // posNo is 1-based for the messages. Positions that are not
                                    // ATaxablePosition are not checked individually.
                                    for (int inn = 0; inn < taxable.Positions.Count; inn++)
                                    {
                                        int posNo = inn + 1;
                                        ARegistrationReceiptPosition position = taxable.Positions[inn];

                                        if (position is ATaxablePosition)
                                        {
                                            ATaxablePosition taxPos = position as ATaxablePosition;

                                            decimal amount = taxPos.Amount;
                                            decimal taxAmount = taxPos.GetTotalGrossAmount();

                                            ValidationDetails detailsInner = new ValidationDetails();
                                            // Expected is the position amount and current is the
                                            // gross total of the position's own taxes.
                                            detailsInner.AddExpectedAndCurrentValue(amount, taxAmount);

                                            if (detailsInner.HasValueMissmatch())
                                            {
                                                AddValidationError(POSITION_VALUE_TAX_MISSMATCH_MESSAGE + " Pos: " + posNo + " text: " + position.PositionText, detailsInner,dataOriginInfo);
                                            }
                                        }
                                    }
                                }

                                ValidationDetails details = new ValidationDetails();
                                details.AddExpectedAndCurrentValue(positionsTotal,totalTaxAmount);

                                // Balance and partial receipts never get an error here. They take
                                // the info branch whatever their sums are.
                                if (details.HasValueMissmatch() && TotalSumHasToMatchWithTaxesSum(receipt))
                                {
                                    AddValidationError("total-sum of receipt does not match with total-sum of tax-calculation of the receipt",details, dataOriginInfo,receipt);
                                }
                                else
                                {
                                    AddValidationInfo("total-sum matches tax-total-sum",details,dataOriginInfo);
                                }
                            }
                            
                        }
                    }
                }

                
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// Returns false for null, for TableBalanceReceipt and for PartialReceipt, including
        /// subclasses, because the checks use "is". All other receipts must match.
        /// </summary>
        private static bool TotalSumHasToMatchWithTaxesSum(AReceipt pReceipt)
        {
            //balance-receipt has always total-amount=0 even that tax-amounts not
            //partialreceipt need not to be fully paid which makes a miss in this case -> has to be handled in another validationtest

            if (pReceipt == null || pReceipt is TableBalanceReceipt || pReceipt is PartialReceipt)
            {
                return false;
            }

            return true;
        }
    }
}
