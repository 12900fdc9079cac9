/*
 * Checks that receipt (transaction) numbers rise by exactly one across the whole journal. It walks
 * closings and their transactions in list order and carries the expected next number from one
 * closing into the next. A gap raises an error and a drop back to 1 raises a warning, each tagged
 * with the closing and transaction number. Null closings, transactions and heads are passed over
 * without changing the expected number.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests
{
    public class ReceiptNumberProgressionTest: AValidationTest
    {
        public List<CashPointClosing> CashPointClosings { get; set; }
        
        public ReceiptNumberProgressionTest(TaxonomieJournalDataModel pTaxonomieJournalDataModel) : base("Receipt-Number-Progression",
            "Checks, if the receipt number is progressive")
        {
            // With no model, CashPointClosings stays null and DoValidation reports nothing, not
            // even progress.
            if (pTaxonomieJournalDataModel == null) return;
            CashPointClosings = pTaxonomieJournalDataModel.CashPointClosings;
        }

        public override void DoValidation()
        {
            // init with an invalid value
            long tPreviousNumber = 0;

            if (CashPointClosings != null)
            {
                // Progress has one step per closing, and every closing, null or not, advances it
                // once.
                InitMainProcess(AppliedTestName, CashPointClosings.Count);
                foreach (var fClosing in CashPointClosings)
                {
                    ReportMainProgress();
                    if (fClosing != null)
                    {
                        if (fClosing.transactions != null)
                        {
                            foreach (var fTransaction in fClosing.transactions)
                            {
                                if (fTransaction != null)
                                {
                                    if (fTransaction.head != null)
                                    {
                                        long tCurrentReceiptNumber = fTransaction.head.number;
                                        // check if we already have another receipt
                                        if (tPreviousNumber != 0)
                                        {
                                            // checks prior (is the previous one next)
                                            if (tCurrentReceiptNumber != tPreviousNumber)
                                            {
                                                var tDetails = new ValidationDetails();
                                                tDetails.AddExpectedAndCurrentValue(tPreviousNumber, tCurrentReceiptNumber);
                                                var tInfo = new DataOriginInfo()
                                                {
                                                    CashpointClosingReference = new CashpointClosingReference()
                                                    {
                                                        CashpointClosingNumber = fClosing.number,
                                                        TransactionNumber = fTransaction.head.number
                                                    }
                                                };
                                                // A mismatch where the current number is 1 is read
                                                // as a possible counter reset and only warned about;
                                                // e.g. 1, 2, 1 expects 3, sees 1 and warns.
                                                if (tCurrentReceiptNumber == 1)
                                                {
                                                    {
                                                        AddValidationWarning("Receipt-Number maybe was resetted",
                                                            tDetails, tInfo);
                                                    }
                                                }
                                                else
                                                {
                                                    // Every other mismatch counts as missing, including
                                                    // duplicates and backward jumps: 1, 2, 4 reports
                                                    // expected 3 and current 4, and 5, 5 expects 6 and
                                                    // also errors.
                                                    AddValidationError("Receipt-Number is missing", tDetails, tInfo);
                                                }
                                            }
                                        } // else this is our first receipt

                                        // The expectation always follows the latest receipt, so
                                        // after a gap or reset the checking restarts from the new
                                        // number; 1, 2, 4, 5 gives one error, not two.
                                        tPreviousNumber = tCurrentReceiptNumber + 1;
                                    }
                                }
                            }
                        }
                    }
                }

                ReportProcessEnded();
            }
        }
    }
}
