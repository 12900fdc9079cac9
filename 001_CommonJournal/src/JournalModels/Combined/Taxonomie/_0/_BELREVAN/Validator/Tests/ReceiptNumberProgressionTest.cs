/*
 * Walks every transaction of every closing in list order and checks that each receipt number is
 * one higher than the one before. A gap is reported as an error; a drop to 1 is only a warning,
 * since the count may have started over. The expectation carries across closings, so a closing's
 * first transaction must follow the previous closing's last.
 */
using Common_Journal.JournalModels.General.Validation;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class ReceiptNumberProgressionTest : AValidationTest
    {
        /// <summary>
        /// Stays null when the constructor gets no model, and DoValidation then reports nothing.
        /// </summary>
        public List<CashPointClosing> CashPointClosings { get; set; }

        public ReceiptNumberProgressionTest(TaxonomieJournalDataModel pTaxonomieJournalDataModel) : base("Receipt-Number-Progression", "Checks, if the receipt number is progressive")
        {
            if (pTaxonomieJournalDataModel == null)
                return;
            CashPointClosings = pTaxonomieJournalDataModel.CashPointClosings;
        }

        public override void DoValidation()
        {
            // Holds the next expected number; 0 means no transaction has been seen yet.
            long lastReceiptNumber = 0;

            if (CashPointClosings != null)
            {
                InitMainProcess(AppliedTestName, CashPointClosings.Count);

                foreach (var cpc in CashPointClosings)
                {
                    // Progress advances once per closing, before the null checks, so skipped
                    // closings still count toward the total.
                    ReportMainProgress(1);

                    if (cpc != null && cpc.transactions != null)
                    {
                        foreach (var transaction in cpc.transactions)
                        {
                            if (transaction != null && transaction.head != null)
                            {
                                long actualReceiptNumber = transaction.head.number;
                                // The first transaction only seeds the expectation and is never
                                // reported.
                                if (lastReceiptNumber == 0)
                                {
                                    //first time
                                    lastReceiptNumber = actualReceiptNumber + 1;
                                }
                                else
                                {
                                    // After 41 the expected number is 42. A 44 gives an error with
                                    // expected 42 and current 44, while a 1 gives the reset
                                    // warning instead.
                                    if (actualReceiptNumber != lastReceiptNumber)
                                    {
                                        ValidationDetails details = new ValidationDetails();
                                        details.AddExpectedAndCurrentValue(lastReceiptNumber, actualReceiptNumber);
                                        DataOriginInfo DOI = new DataOriginInfo
                                        {
                                            CashpointClosingReference = new CashpointClosingReference
                                            {
                                                CashpointClosingNumber = cpc.number,
                                                TransactionNumber = transaction.head.number
                                            }
                                        };
                                        if (actualReceiptNumber == 1)
                                        {
                                            AddValidationWarning("Receipt-Number maybe was resetted"
                                                , details, DOI);
                                        }
                                        else
                                        {
                                            AddValidationError("Receipt-Number is missing", details, DOI);
                                        }
                                    }

                                    // The expectation is rebuilt from the actual number, mismatch
                                    // or not, so one gap is reported once: 41, 44, 45 flags only
                                    // 44.
                                    lastReceiptNumber = actualReceiptNumber + 1;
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
