using System;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Derived_Descriptions;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Security;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests
{
    /// <summary>
    /// checks if the entered sums within a trx. are the same, e.g. the tax sum and payment sum
    /// </summary>
    public class TransactionSumTest : AValidationTest
    {
        #region Propertys

        /// <summary>
        /// The model to check, set by the constructor; a null model makes DoValidation do nothing.
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the test name and description to AValidationTest and stores the model.
        /// </summary>
        public TransactionSumTest(TaxonomieJournalDataModel pModel)
            : base(nameof(TransactionSumTest), "Checks if the transaction is consistent by sums")
        {
            Model = pModel;
        }

        #endregion

        #region Methods

        public override void DoValidation()
        {
            // Returns before InitMainProcess, so no progress is started or ended when there is
            // nothing to check.
            if (Model == null || Model.CashPointClosings == null)
            {
                return;
            }

            // The total counts every closing, including null ones and ones without transactions.
            // Those never call ReportMainProgress, so progress can finish below the total.
            InitMainProcess(AppliedTestName, Model.CashPointClosings.Count);

            foreach (CashPointClosing currentClosing in Model.CashPointClosings)
            {
                if (currentClosing != null && currentClosing.transactions != null)
                {
                    ReportMainProgress(1);

                    foreach (Transaction.Transaction currentTransaction in currentClosing.transactions)
                    {
                        // Transactions without data or without head are skipped without any
                        // entry.
                        if (currentTransaction.data != null && currentTransaction.head != null)
                        {
                            ///SUMCHECK 1 -> Quersumme der LineSums == gesamtsteuer
                            decimal lineSums = 0;

                            // Missing lines, amounts or payment types count as 0 rather than being
                            // skipped, so a transaction with a line total of 10 and no payment
                            // types compares 10 with 0.
                            if (currentTransaction.data.lines != null)
                            {
                                lineSums = currentTransaction.data.lines.GetTotalSum();
                            }

                            decimal taxSum = 0;

                            if (currentTransaction.data.amounts_per_vat_id != null)
                            {
                                taxSum = currentTransaction.data.amounts_per_vat_id.GetFullAmount();
                            }

                            // One origin, built from the closing number and head.number, is shared
                            // by all three entries of this transaction.
                            var bcOriginInfo = new DataOriginInfo()
                            {
                                CashpointClosingReference = new CashpointClosingReference()
                                {
                                    CashpointClosingNumber = currentClosing.number,
                                    TransactionNumber = currentTransaction.head.number
                                }
                            };

                            // The line sum is passed as expected and the tax sum as current.
                            ValidationDetails details = new ValidationDetails();

                            details.AddExpectedAndCurrentValue(lineSums, taxSum);

                            // Check 1 has no exceptions: a mismatch is always an error.
                            if (details.HasValueMissmatch())
                            {
                                AddValidationError("lineSum does not match taxSum", details, bcOriginInfo);
                            }
                            else
                            {
                                AddValidationInfo("lineSum does match taxSum -> OK", details, bcOriginInfo);
                            }

                            decimal paySum = 0;

                            if (currentTransaction.data.payment_types != null)
                            {
                                paySum = currentTransaction.data.payment_types.GetTotalSum();
                            }

                            /// SUMCHECK 2 -> gesamtSteuer == zahlungsSum ist ODER es ist ein einuz/auszahlungs vorgang
                            details = new ValidationDetails();
                            // Check 2 compares the tax total, as expected, with the payment total,
                            // as current. It uses fresh details so check 1's values are not
                            // carried over.
                            details.AddExpectedAndCurrentValue(taxSum, paySum);

                            if (details.HasValueMissmatch())
                            {
                                // Pay-in and pay-out business cases are tested first, so an
                                // interim invoice that also contains one gets the pay-in/pay-out
                                // warning. Example: tax 0, payments 50 and one Einzahlung line
                                // give a warning instead of an error.
                                if (currentTransaction.data.ContainsType(BCTypeEnum.Einzahlung) ||
                                    currentTransaction.data.ContainsType(BCTypeEnum.Auszahlung))
                                {
                                    AddValidationWarning(
                                        "tax-sum does not have to match payment-sum, because there are undifferenciated payin- payout bcs on the receipt",
                                        details, bcOriginInfo);
                                }
                                else if (currentTransaction.head.TransactionTypeAsEnum == TransactionType.Zwischenrechnung)
                                {
                                    AddValidationWarning(
                                        "tax-sum does not have to match payment-sum, because this is a proformaInvoice",
                                        details, bcOriginInfo);
                                }
                                else
                                {
                                    AddValidationError("tax-sum does not match payment-Sum", details, bcOriginInfo);
                                }
                            }
                            else
                            {
                                AddValidationInfo("tax-sum does match payment-Sum -> OK", details, bcOriginInfo);
                            }

                            //die lineSums und paySums müssen identisch sein
                            details = new ValidationDetails();
                            // Check 3 compares the line sum with the payment sum and applies the
                            // same two exceptions, in the same order, as check 2.
                            details.AddExpectedAndCurrentValue(lineSums, paySum);

                            if (details.HasValueMissmatch())
                            {
                                if (currentTransaction.data.ContainsType(BCTypeEnum.Einzahlung) ||
                                    currentTransaction.data.ContainsType(BCTypeEnum.Auszahlung))
                                {
                                    AddValidationWarning(
                                        "line sum does not have to match payment-sum, because there are payin- payout bcs on the receipt",
                                        details, bcOriginInfo);
                                }
                                else if (currentTransaction.head.TransactionTypeAsEnum == TransactionType.Zwischenrechnung)
                                {
                                    AddValidationWarning(
                                        "line sum does not have to match payment-sum, because this is a proformaInvoice",
                                        details, bcOriginInfo);
                                }

                                else
                                {
                                    AddValidationError("line-sum does not match paymentSum", details, bcOriginInfo);
                                }
                            }
                            else
                            {
                                AddValidationInfo("line-sum does match paymentSum -> OK", details, bcOriginInfo);
                            }
                        }
                    }
                }
            }

            // Runs even when no closing had transactions, ending the progress opened by
            // InitMainProcess.
            ReportProcessEnded();
        }

        #endregion
    }
}
