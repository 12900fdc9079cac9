/*
 * Compares, for each payable receipt in the journal, the total amount of its positions with the
 * total of its payments. A mismatch is an error only when the receipt must be fully paid;
 * otherwise it is an info. The payment total is GetTotalPaymentWithoutDrawback plus the Drawback.
 * ReceiptMustBeFullyPayed exempts partial, pro forma and table-related receipts. Each payment
 * element whose cashflow type is unknown is also reported as a warning.
 */
#region

using System;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.StandardJournal.Current.Validation;
using Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests;
using Common_Journal.JournalModels.Tables.Cashflow;


#endregion

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
	public class ReceiptPaymentValidationTest : AStandardJournalValidationTest
	{
		public StandardJournal StandardModel { get; set; }

		public ReceiptPaymentValidationTest(StandardJournal pStandardJournal)
			: base(pStandardJournal, "Receipt-payment-validation", "")
		{
			StandardModel = pStandardJournal;
		}


		public override void DoValidation()
		{
			// Returns before InitMainProcess when there is nothing to check, so no process is
			// started or ended.
			if (StandardModel == null || StandardModel.Receipts == null)
			{
				return;
			}

			this.InitMainProcess(this.AppliedTestName, StandardModel.Receipts.Count);

			foreach (var current in StandardModel.Receipts)
			{
				ReportMainProgress(1);

				if (current == null || current.Header == null)
				{
					continue;
				}
				if (!(current is PayableReceipt))
				{
					continue;
				}

				// Only payable receipts with a header are counted as validated, while progress
				// advances for every receipt.
				IncreaseValidatedElementCount(1);

				var currrentPayables = current as PayableReceipt;

				var details = new ValidationDetails();

				var originInfo = new DataOriginInfo
					                 {
						                 ReceiptReference =
							                 new ReceiptReference(current.Header.EndDateTime, current.Header.ReceiptNumber),
						                 IndexReference = StandardModel.Receipts.IndexOf(current)
					                 };


				//SUM UP POSTIONS
				decimal AmountOfPositions = new decimal(0);
				// A receipt without positions or without a payment keeps that side at 0. Positions
				// are the expected value and payments the current value, so positions of 12.00
				// with no payment compare as expected 12.00, current 0.
				if (currrentPayables.Positions != null)
				{
					AmountOfPositions = currrentPayables.Positions.GetTotalAmount(false);
				}


				//SUM UP PAYMENT ELEMENTS
				decimal SumOfPayments = new decimal(0);
				if (currrentPayables.ReceiptPayment != null)
				{
					// The drawback is added onto the payment total before comparing.
					SumOfPayments = currrentPayables.ReceiptPayment.GetTotalPaymentWithoutDrawback(); //Attention - not corrected value
					SumOfPayments += currrentPayables.ReceiptPayment.Drawback;
				}


				//CHECK SUMS
				details.AddExpectedAndCurrentValue(AmountOfPositions, SumOfPayments);

				//POSITIONS vs TOTALSUM
				if (details.HasValueMissmatch())
				{
					if (ReceiptMustBeFullyPayed(currrentPayables))
					{
						AddValidationError(
							"payment-sum does not match total-sum of receipt",
							details,
							originInfo,
							current);
					}
					else
					{
						AddValidationInfo(
							"payment-sum does not match total-sum of receipt. Receipt has not to be fully paid -> OK",
							details,
							originInfo);
					}
				}
				else
				{
					AddValidationInfo("payment-sum matches with position-amount", details, originInfo);
				}


				//report not concrete payment-element
				if (currrentPayables.ReceiptPayment != null
				    && currrentPayables.ReceiptPayment.Elements != null)
				{
					// A fresh, empty details object is used for the cashflow warnings. Each
					// unknown element adds its own warning, so two such elements give two entries.
					details = new ValidationDetails();
					foreach (var currentPayment in currrentPayables.ReceiptPayment.Elements)
					{
						if (currentPayment != null)
						{
							if (currentPayment.CashflowType == CashFlowType.Unknown)
							{
								this.AddValidationWarning(
									"cashflowType of payment-element is unknown", details, originInfo);
							}
						}
					}
				}
			} 
				
			ReportProcessEnded();
		}

		private static bool ReceiptMustBeFullyPayed(PayableReceipt pPayable)
		{
			// Returns false for partial receipts, pro forma invoices, table split invoices, and
			// table merge, change, balance-changed and split receipts; any other payable receipt
			// must be fully paid.
			if (pPayable is PartialReceipt)
			{
				return false;
			}

			if (pPayable is ProformaInvoice)
			{
				return false;
			}

			if (pPayable is TableSplitInvoice)
			{
				return false;
			}


			if (pPayable is TableMergeReceipt ||
			    pPayable is TableChangeReceipt ||
			    pPayable is TableBalanceChangedReceipt ||
			    pPayable is TableSplitReceipt)
			{
				return false;
			}

			return true;
		}
	}
}
