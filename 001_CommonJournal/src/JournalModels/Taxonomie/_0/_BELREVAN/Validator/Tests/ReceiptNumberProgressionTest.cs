/*
 * Checks that transaction head numbers rise by one across all closings of the model, in list
 * order. The expected number carries over from one closing to the next, so a gap at a closing
 * boundary is reported too. A gap becomes an error, and a drop back to 1 becomes a warning.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class ReceiptNumberProgressionTest : AValidationTest
	{
		/// <summary>
		/// Stays null when the constructor gets a null model, and DoValidation then does nothing.
		/// </summary>
		public List<CashPointClosing> CashPointClosings { get; set; }

		public ReceiptNumberProgressionTest(TaxonomieJournalDataModel pTaxonomieJournalDataModel) : base("Receipt-Number-Progression", "Checks, if the receipt number is progressive", null)
		{
			if(pTaxonomieJournalDataModel == null)
			{
				return;
			}

			CashPointClosings = pTaxonomieJournalDataModel.CashPointClosings;
		}

		public override void DoValidation()
		{
            // Zero means no number has been seen yet; the first numbered transaction only sets the
            // expectation.
            long lExpectedNumber = 0;

			if(CashPointClosings != null)
			{
                InitMainProcess(AppliedTestName,CashPointClosings.Count);

				foreach(CashPointClosing lCashpointClosing in CashPointClosings)
				{
                    ReportMainProgress(1);

					if(lCashpointClosing != null && lCashpointClosing.transactions != null)
					{

						foreach(Transaction.Transaction lTransaction in lCashpointClosing.transactions)
						{
							// Transactions without head are skipped and leave the expected number
							// unchanged.
							if(lTransaction != null && lTransaction.head != null)
							{
								long lTransactionNumber = lTransaction.head.number;

								if(lExpectedNumber == 0)
								{
									lExpectedNumber = lTransactionNumber + 1; //first element, set as start
								}
								else
								{
									// Example: numbers 5, 6, 8 expect 7 at 8, so an error follows
									// and the expectation moves to 9; numbers 7 then 1 give a
									// warning instead.
									if(lTransactionNumber != lExpectedNumber)
									{
										ValidationDetails lDetails = new ValidationDetails();

										lDetails.AddExpectedAndCurrentValue(lExpectedNumber, lTransactionNumber); 

										DataOriginInfo lNfo = new DataOriginInfo
									    {
								            CashpointClosingReference = new OriginInfo.CashpointClosingReference
								            {
								                CashpointClosingNumber = lCashpointClosing.number,
								                TransactionNumber = lTransaction.head.number
								            }
									    };

										if(lTransactionNumber == 1) //Number resettet, so probaply nothing is wrong in the data, but somewhere earlier
										{
                                            AddValidationWarning("Receipt-Number maybe was resetted", lDetails, lNfo);
										}
										else
										{
                                            AddValidationError("Receipt-Number is missing", lDetails, lNfo);
										}
									}

									// The expectation follows the number just read, so one gap is
									// reported once, not again for every later transaction.
									lExpectedNumber = lTransactionNumber + 1;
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
