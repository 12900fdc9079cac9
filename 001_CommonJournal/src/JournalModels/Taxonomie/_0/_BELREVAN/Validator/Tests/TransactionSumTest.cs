/*
 * Checks every transaction of each cash point closing for consistent totals by comparing three
 * sums in pairs: the line sum, the tax sum from the amounts per VAT id, and the payment sum. Each
 * comparison records one info, warning or error. All three results share one origin built from the
 * closing number and the transaction number. Mismatches that involve the payment sum become
 * warnings when the transaction holds payin or payout business cases or is a proforma invoice. A
 * line-versus-tax mismatch is always an error.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class TransactionSumTest : AValidationTest
    {
        /// <summary>
        /// The model whose cash point closings are checked; when it is null, DoValidation produces
        /// no result at all.
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        public TransactionSumTest(TaxonomieJournalDataModel pModel) : base("TransactionSumTest","Checks if the transaction is consistent by sums", null)
        {
            Model = pModel;
        }


        public override void DoValidation()
        {
            // Without a model or closings, the method returns before the main process is
            // initialised, so neither progress nor an end is reported.
            if (Model == null || Model.CashPointClosings == null)
            {
                return;
            }

            // The progress total is the closing count, but progress is only reported for closings
            // that have a transaction list.
            InitMainProcess(AppliedTestName, Model.CashPointClosings.Count);

            foreach (CashPointClosing cashPointClosing in Model.CashPointClosings)
            {
                if (cashPointClosing == null || cashPointClosing.transactions == null)
                {
                    continue;
                }

                ReportMainProgress(1);

                foreach (Transaction.Transaction transaction in cashPointClosing.transactions)
                {
                    // A transaction without data or head is skipped, and it produces no info,
                    // warning or error.
                    if (transaction.data == null || transaction.head == null)
                    {
                        continue;
                    }


                    //##############################################################
                    //Test if linesum matches taxsum
                    decimal linesSum = 0;
                    // A missing collection counts as a sum of 0. A transaction with lines of 100
                    // but no VAT amounts therefore compares 100 against 0 and fails.
                    if (transaction.data.lines != null)
                    {
                        linesSum = transaction.data.lines.GetTotalSum();
                    }

                    decimal taxSum = 0;
                    if (transaction.data.amounts_per_vat_id != null)
                    {
                        taxSum = transaction.data.amounts_per_vat_id.GetFullAmount();
                    }
                    // One origin object per transaction is reused by all three checks, so their
                    // results point to the same closing and transaction number.
                    DataOriginInfo originInfo = new DataOriginInfo()
                    {
                        CashpointClosingReference = new OriginInfo.CashpointClosingReference()
                        {
                            CashpointClosingNumber = cashPointClosing.number,
                            TransactionNumber = transaction.head.number
                        }
                    };

                    ValidationDetails details = new ValidationDetails();
                    // The line sum is passed as the expected value and the tax sum as the current
                    // value.
                    details.AddExpectedAndCurrentValue(linesSum, taxSum);

                    // This mismatch is always reported as an error, with no exemption for payin,
                    // payout or proforma transactions.
                    if (details.HasValueMissmatch())
                    {
                        AddValidationError("lineSum does not match taxSum", details, originInfo);
                    }
                    else
                    {
                        AddValidationInfo("lineSum does match taxSum -> OK", details, originInfo);
                    }

                    //##############################################################
                    //Test if taxsum matches paymentsum
                    decimal paymentSum = 0;
                    if (transaction.data.payment_types != null)
                    {
                        paymentSum = transaction.data.payment_types.GetTotalSum();
                    }

                    details = new ValidationDetails();
                    details.AddExpectedAndCurrentValue(taxSum, paymentSum);

                    if (details.HasValueMissmatch())
                    {
                        if (transaction.data.ContainsType(BCTypeEnum.Einzahlung) || transaction.data.ContainsType(BCTypeEnum.Auszahlung))
                        {
                            AddValidationWarning("tax-sum does not have to match payment-sum, because there are undifferenciated payin- payout bcs on the receipt", details, originInfo);
                        }
                        else if (transaction.head.TransactionTypeAsEnum==Transaction.CashStatementTransactionTypeEnum.proformaInvoice)
                        {
                            AddValidationWarning("tax-sum does not have to match payment-sum, because this is a proformaInvoice", details, originInfo);
                        }
                        else
                        {
                            AddValidationError("tax-sum does not match payment-Sum", details, originInfo);
                        }
                    }
                    else
                    {
                        AddValidationInfo("tax-sum does match payment-Sum -> OK", details, originInfo);
                    }

                    //##############################################################
                    //Test if paymentsum matches linesum
                    details = new ValidationDetails();
                    // The line sum is expected and the payment sum current; the same two
                    // exemptions as in the tax-versus-payment check apply.
                    details.AddExpectedAndCurrentValue(linesSum, paymentSum);
                    if (details.HasValueMissmatch())
                    {
                        if (transaction.data.ContainsType(BCTypeEnum.Einzahlung) || transaction.data.ContainsType(BCTypeEnum.Auszahlung))
                        {
                            AddValidationWarning("line sum does not have to match payment-sum, because there are payin- payout bcs on the receipt", details, originInfo);
                        }
                        else if (transaction.head.TransactionTypeAsEnum == Transaction.CashStatementTransactionTypeEnum.proformaInvoice)
                        {
                            AddValidationWarning("line sum does not have to match payment-sum, because this is a proformaInvoice", details, originInfo);
                        }
                        else
                        {
                            AddValidationError("line-sum does not match paymentSum", details, originInfo);
                        }
                    }
                    else
                    {
                        AddValidationInfo("line-sum does match paymentSum -> OK", details, originInfo);
                    }

                }
            }

            // The end is reported after all closings, even when none of them had transactions.
            ReportProcessEnded();
        }
    }
}
