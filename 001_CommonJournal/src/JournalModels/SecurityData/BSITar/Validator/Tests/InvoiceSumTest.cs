/*
 * Checks every finished receipt transaction in the journal to see whether the sum of its taxes
 * equals the sum of its payment amounts. Each checked message gives an info, warning or error
 * result. Progress is reported once for every log message, and the run is closed with
 * ReportProcessEnded.
 */
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.SecurityData.BSITar.Validator.Tests
{
    /// <summary>
    /// Test
    /// </summary>
    public class InvoiceSumTest : ABsiTarTest
    {
        /// <summary>
        /// Constructor with journal
        /// </summary>
        /// <param name="pJournal"></param>
        public InvoiceSumTest(BsiTar pJournal)
            : base(pJournal, "InvoiceSumTest", "Checks, if the paymentSums and TaxSums are equal")
        {
        }

        /// <summary>
        /// Validates the current tar-file
        /// </summary>
        public override void DoValidation()
        {

            // Without data the test returns before InitProcess, so no progress or end is reported.
            if (!this.DataExists())
            {
                return;
            }

            this.InitProcess();

            // A null model after InitProcess also returns without ReportProcessEnded.
            if (this.Model == null)
            {
                return;
            }
            if (this.Model != null && this.Model.LogMessages != null)
            {
                foreach (LogMessage message in this.Model.LogMessages)
                {
                    // Progress counts every message, including those that are skipped, so the
                    // total matches the number of log messages.
                    this.ReportMainProgress(1);
                    DataOriginInfo dataOrigin = this.CreateDataOrigin(message);
                    if (message != null && message.ApplicationData != null && message.ApplicationData.CertifiedDataType == CertifiedDataType.LogTra)
                    {
                        CertifiedDataTransaction certifiedDataTransaction = message.ApplicationData.CertifiedData as CertifiedDataTransaction;
                        // Only FinishTransaction receipts whose process data was parsed as
                        // InvoiceProcessData are compared. Start and update messages carry no
                        // final totals.
                        if (
                                certifiedDataTransaction != null
                                && certifiedDataTransaction.OperationType == OperationType.FinishTransaction
                                && certifiedDataTransaction.ProcessDataType != null
                                && certifiedDataTransaction.ProcessDataType.AsEnum == AoProcessDataType.Kassenbeleg
                                && certifiedDataTransaction.ProcessData is InvoiceProcessData
                            )
                        {
                            InvoiceProcessData processdata = certifiedDataTransaction.ProcessData as InvoiceProcessData;
                            // A missing tax or payment list counts as 0. For example, payments of
                            // 10.00 with no taxes compare 0 against 10.00 and produce a mismatch.
                            decimal taxsum = 0;
                            decimal paymentSum = 0;
                            if (processdata.Taxes != null)
                            {
                                taxsum = processdata.Taxes.GetSum();
                            }
                            if (processdata.PaymentAmounts != null)
                            {
                                paymentSum = processdata.PaymentAmounts.GetSum();
                            }
                            ValidationDetails details = new ValidationDetails();
                            // The tax sum is the expected value and the payment sum is the current
                            // value in the reported details.
                            details.AddExpectedAndCurrentValue(taxsum, paymentSum);
                            if (details.HasValueMissmatch())
                            {
                                // Payments that contain the a currency other than EUR only give
                                // a warning, because their sum need not equal the tax sum.
                                if (processdata.PaymentAmounts != null && processdata.PaymentAmounts.ContainsForeignCurrency(CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment.CurrencyCodes.EUR))
                                {
                                    this.AddValidationWarning("Sum of taxes and Sum of payments do not match (foreign currency exist)", details, dataOrigin);
                                }
                                else
                                {
                                    this.AddValidationError("Sum of taxes and Sum of payments do not match", details, dataOrigin);
                                }
                            }
                            else
                            {
                                // Equal sums are recorded as info, so every finished receipt
                                // leaves one result.
                                this.AddValidationInfo("Sum of taxes and payments are equal", details, dataOrigin);
                            }
                        }
                    }
                }
            }
            this.ReportProcessEnded();
        }
    }
}
