/*
 * For each payable receipt, compares the total amount of its positions with the sum of its
 * payments, drawback included. A mismatch is an error, except for receipt types that need not be
 * fully paid; for those the mismatch is only recorded as info. Each payment element whose
 * cash-flow type is Unknown also gets a warning. Non-payable receipts are not counted as
 * validated, but progress still moves once per list entry.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    /// <summary>
    /// StandardJournal validation-test for testing if the sum of a receipt-payment is a match with the sum-calculation of the containing receipt-positions
    /// </summary>
    public class ReceiptPaymentValidationTest:AStandardJournalValidationTest
    {
        /// <summary>
        /// The same journal that is passed to the base constructor. DoValidation reads the receipts
        /// from here.
        /// </summary>
        public StandardJournal StandardModel { get; set; }

        public ReceiptPaymentValidationTest(StandardJournal pStandardJournal):base(pStandardJournal,"Receipt-payment-validation","")
        {
            StandardModel = pStandardJournal;
        }

        public override void DoValidation()
        {
            if (StandardModel == null || StandardModel.Receipts == null)
            {
                return;
            }

            // The step count covers all receipts, including non-payable ones, because progress is
            // reported for every list entry.
            InitMainProcess(this.AppliedTestName, StandardModel.Receipts.Count);

            if (StandardModel != null && StandardModel.Receipts != null)
            {
                foreach (AReceipt receipt in StandardModel.Receipts)
                {
                    ReportMainProgress(1);

                    if (receipt != null && receipt.Header != null)
                    {
                        if (receipt is PayableReceipt)
                        {
                            IncreaseValidatedElementCount(1);

                            PayableReceipt payable = receipt as PayableReceipt;
                            ValidationDetails validationDetails = new ValidationDetails();
                            DataOriginInfo referenceInfo = CreateDataOriginInfo(receipt);



                            // A missing position list or a missing payment leaves its sum at 0. A
                            // receipt with positions but no payment therefore compares its total
                            // against 0 and mismatches.
                            decimal positionsSum = 0;

                            if (payable.Positions != null)
                            {
                                positionsSum = payable.Positions.GetTotalAmount();
                            }

                            decimal payedSum = 0;

                            if (payable.ReceiptPayment != null)
                            {
                                payedSum = payable.ReceiptPayment.GetTotalPaymentWithoutDrawback();  //for the test we dont want drawbacks to be reseted. so wee add it now manually

                                // Example: payments of 50 without the drawback and a drawback of 5
                                // give payedSum 55, which is compared with the positions total.
                                payedSum = payedSum + payable.ReceiptPayment.Drawback;
                            }

                            // Expected is the positions total and current is the paid sum.
                            // HasValueMissmatch then decides between error, info and match.
                            validationDetails.AddExpectedAndCurrentValue(positionsSum, payedSum);

                            if (validationDetails.HasValueMissmatch())
                            {
                                if (ReceiptMustBeFullyPayed(payable))
                                {
                                    AddValidationError("payment-sum does not match total-sum of receipt", validationDetails, referenceInfo, receipt);
                                }
                                else
                                {
                                    AddValidationInfo("payment-sum does not match total-sum of receipt. Receipt has not to be fully paid -> OK", validationDetails, referenceInfo);
                                }
                            }
                            else
                            {
                                AddValidationInfo("payment-sum matches with position-amount", validationDetails, referenceInfo);
                            }

                            if (payable.ReceiptPayment != null && payable.ReceiptPayment.Elements != null)
                            {
                                // Fresh details, so the warnings carry no expected/current pair.
                                // Every Unknown element adds its own warning, and all of them
                                // share this receipt's reference.
                                validationDetails = new ValidationDetails();
                                foreach (PaymentElement element in payable.ReceiptPayment.Elements)
                                {
                                    if (element != null && element.CashflowType == CashFlowType.Unknown)
                                    {
                                        AddValidationWarning("cashflowType of payment-element is unknown", validationDetails, referenceInfo);
                                    }

                                }
                            }
                        }
                    }
                }

                ReportProcessEnded();
            }
        }

        /// <summary>
        /// Returns false for the seven listed receipt types. Because the checks use "is",
        /// subclasses of those types are exempt too. Every other payable type must match its
        /// positions total.
        /// </summary>
        private static bool ReceiptMustBeFullyPayed(PayableReceipt pPayable)
        {
            if (pPayable is PartialReceipt || pPayable is ProformaInvoice || pPayable is TableSplitInvoice || pPayable is TableMergeReceipt ||
                pPayable is TableChangeReceipt || pPayable is TableBalanceChangedReceipt || pPayable is TableSplitReceipt)
            {
                return false;
            }

            return true;
        }
    }
}
