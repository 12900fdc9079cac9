/*
 * Checks that transaction numbers run without gaps across all closings of a Taxonomie journal,
 * warning where the count restarts at 1 and reporting an error for any other break. The
 * constructor takes the model's closing list by reference; DoValidation then walks the closings
 * and their transactions in list order and reports progress once per closing.
 */
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests
{
    public class ReceiptNumberProgressionTest : AValidationTest
    {
        #region Properties
        public List<CashPointClosing> CashPointClosings { get; set; }
        
        #endregion

        public ReceiptNumberProgressionTest(TaxonomieJournalDataModel pTaxonomieJournalDataModel)
            : base("Receipt-Number-Progression", "Checks, if the receipt number is progressive", null)
        {
            // A null model leaves CashPointClosings null, so DoValidation does nothing, not even
            // the progress start or end.
            if (pTaxonomieJournalDataModel == null)
            {
                return;
            }
            this.CashPointClosings = pTaxonomieJournalDataModel.CashPointClosings;    
        }


        public override void DoValidation()
        {
            // start holds the next expected number, with 0 meaning no transaction has been seen
            // yet; the expectation carries over from one closing to the next.
            long start = 0;
            if (this.CashPointClosings != null)
            {
                this.InitMainProcess(this.AppliedTestName, this.CashPointClosings.Count);
                foreach (CashPointClosing cashpointColsing in this.CashPointClosings)
                {
                    this.ReportMainProgress(1);
                    if (cashpointColsing != null && cashpointColsing.transactions != null)
                    {
                        foreach (var transaction in cashpointColsing.transactions)
                        {
                            if (transaction != null && transaction.head != null)
                            {
                                var currno = transaction.head.number;
                                if (start == 0)
                                {
                                    // The first transaction only sets the expectation, so whatever
                                    // number it carries is accepted.
                                    start = currno + 1;
                                }
                                else
                                {
                                    if (currno != start)
                                    {
                                        var dets = new ValidationDetails();
                                        dets.AddExpectedAndCurrentValue(start, currno);

                                        var o = new DataOriginInfo()
                                                    {
                                                        CashpointClosingReference =
                                                            new Common_Journal.JournalModels.General.OriginInfo.CashpointClosingReference()
                                                                {
                                                                    CashpointClosingNumber = cashpointColsing.number,
                                                                    TransactionNumber = transaction.head.number
                                                                }
                                                    };
                                        // A break back to 1 is read as a counter restart and only
                                        // warned about: for 4, 5, 7, 1, 2 the 7 gives an error
                                        // (expected 6), the 1 gives a warning (expected 8), and 2
                                        // passes.
                                        if (currno == 1)
                                        {
                                            this.AddValidationWarning("Receipt-Number maybe was resetted", dets, o);
                                        }
                                        else
                                        {
                                            this.AddValidationError("Receipt-Number is missing", dets, o);
                                        }

                                    }
                                    // The expectation follows the current number after a mismatch
                                    // as well, so one gap yields one finding instead of flagging
                                    // every later receipt; a repeated number, such as 5 after 5,
                                    // is also an error.
                                    start = currno + 1;
                                }
                                
                            }

                        }
                    }
                }
                this.ReportProcessEnded();
            }
        }
    }
}
