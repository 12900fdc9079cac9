/*
 * Walks the journal's receipts in list order and checks that receipt numbers run 1, 2, 3 and so
 * on. Each finding goes to the validation results and, for most findings, also onto the receipt
 * header as a note. The running expectation expectedReceiptNumberCount follows regular receipts.
 * Training receipts that leave the sequence are followed by the separate
 * simulatedExpectedReceiptNumberCount, so they do not disturb the regular count. lastProgress and
 * isFirstReceipt carry state from one receipt to the next, so a bad start, a reset to 1 and a
 * duplicate can be told apart from a gap.
 */
#region

using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Validation;

#endregion

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
	#region

	#endregion

	public class ReceiptNumberProgressionTest : AStandardJournalValidationTest
	{
		public ReceiptNumberProgressionTest(StandardJournal pModel)
			: base(pModel, "Receipt-number-progression", "checks if all receipt-numbers are existing and are progressive") {}


		public override void DoValidation()
		{
			// Without a model or receipt list nothing is reported and no progress process is
			// started.
			if (Model != null && Model.Receipts != null)
			{
				ReceiptList receipts = Model.Receipts;
				this.InitMainProcess("Receipt-nunmber-progession-test", receipts.Count);

				long expectedReceiptNumberCount = 1;
				long simulatedExpectedReceiptNumberCount = 1;

				long lastProgress = 0;
				bool isFirstReceipt = true;

				bool isTrainingReceipt;

				DataOriginInfo originInfo;
				ValidationDetails details;

				long currentProgress;

				foreach (var currentReceipt in receipts)
				{
					this.ReportMainProgress(1);
					this.IncreaseValidatedElementCount(1);

					// Null receipts and receipts without a header count as validated, but they
					// leave the expected number, the last number and the first-receipt flag
					// untouched.
					if (currentReceipt == null || currentReceipt.Header == null)
					{
						continue;
					}

					isTrainingReceipt = currentReceipt.Header.IsTrainingReceipt;
					originInfo = this.CreateDataOriginInfo(receipts.IndexOf(currentReceipt), currentReceipt.Header.EndDateTime, currentReceipt.Header.ReceiptNumber);

					details = new ValidationDetails();

					currentProgress = (long) currentReceipt.Header.ReceiptNumber;

					if (currentProgress != 0)
					{
						details = new ValidationDetails();
						details.AddExpectedAndCurrentValue(expectedReceiptNumberCount, currentProgress);

						// The mismatch cases are tested in order: first receipt, then a restart at
						// 1, then a repeat of the previous number, and otherwise a gap.
						if (details.HasValueMissmatch())
						{
							// A journal starting at, say, 5 only gets a warning; the expectation
							// then moves on to 6.
							if (isFirstReceipt)
							{
								currentReceipt.Header.Notes.AddNote(NoteSender.Validation, "journal does not start with receipt 1");
								this.AddValidationWarning("journal does not start with receipt 1", details, originInfo);
							}
							else if (currentProgress == 1)
							{
								//Sonderfall: ReceiptNumbers wird alle 1000000 genullt (oder 9.999.999)
								if (isTrainingReceipt)
								{
									//training receipts are always restarting by 1 or something else
									simulatedExpectedReceiptNumberCount = 2;
									this.AddValidationWarning("Training-receipts maybe has own receipt-number-range", details, originInfo);
									// A training receipt restarting at 1 skips every state update
									// below, and the training counter is primed to 2.
									continue;
								}

								//current receipt-number is 1 and no reset was detected
								currentReceipt.Header.Notes.AddNote(NoteSender.Validation, "receipt-number is not as expected, maybe due to a receipt-number reset");
								this.AddValidationWarning("receipt-number is not as expected, maybe due to a receipt-number reset", details, originInfo);
							}
							else if (currentProgress == lastProgress)
							{
								//wenn der wert gleich geblieben ist und kein neuer subgesetzt wurde: flage receipt als fehlerhaft
								//x- Beleg wurde abgegeben aber ist im Speicher mehrmales abgelegt. (res_nr ist nicht fortlaufend)
								currentReceipt.Header.Notes.AddNote(NoteSender.Validation, "receipt-number is not increased (dupe detected)");
								// Example: after 7 the expectation is 8, so a second 7 equals
								// lastProgress and is flagged as a duplicate.
								this.AddValidationError("receipt-number is not increased (dupe detected)", details, originInfo);
							}
							else
							{
								// Example: regular 10, training 1, training 2, regular 11.
								// Training 1 sets the training counter to 2. Training 2 mismatches
								// the expected 11 but matches the training counter, so it gets a
								// warning and moves the counter to 3. Regular 11 still matches,
								// because continue skipped the regular update.
								if (isTrainingReceipt)
								{
									//receiptNumber is not as expected
									details = new ValidationDetails();
									details.AddExpectedAndCurrentValue(simulatedExpectedReceiptNumberCount, currentProgress);

									if (details.HasValueMissmatch())
									{
										var lReason = "Expected receipt-number is missing (training)";
										currentReceipt.Header.Notes.AddNote(NoteSender.Validation, lReason);
										this.AddValidationError(lReason, details, originInfo);
									}
									else
									{
										this.AddValidationWarning("Training-receipts has own receipt-number-range", details, originInfo);
									}
									simulatedExpectedReceiptNumberCount = currentProgress + 1;
									continue;
								}
								//receiptNumber is not as expected									
								var lReason2 = "Expected receipt-number is missing";
								// A gap such as 8 followed by 12 is an error. The expectation then
								// moves to 13, so only the first number after the gap is reported.
								currentReceipt.Header.Notes.AddNote(NoteSender.Validation, lReason2);
								this.AddValidationError(lReason2, details, originInfo);
							}
						}
						else
						{
							//receiptNumber is as expected
							details.AddExpectedAndCurrentValue(expectedReceiptNumberCount, currentProgress);
							this.AddValidationInfo("ReceiptNumber is as expected", details, originInfo);
						}

						//only if issue was not isTrainingReceipt, othervise we have already continued up there
						expectedReceiptNumberCount = currentProgress + 1;
					}
					else
					{
						// A number of 0 is an error and leaves the expectation unchanged, but it
						// still sets lastProgress to 0 and ends the first-receipt state.
						var lReason = "ReceiptNumber is not set";
						currentReceipt.Header.Notes.AddNote(NoteSender.Validation, lReason);
						details.AddExpectedAndCurrentValue(expectedReceiptNumberCount, 0);
						this.AddValidationError(lReason, details, originInfo);
					}

					lastProgress = currentProgress;
					isFirstReceipt = false;
				}

				this.ReportProcessEnded();
			}
		}
	}
}
