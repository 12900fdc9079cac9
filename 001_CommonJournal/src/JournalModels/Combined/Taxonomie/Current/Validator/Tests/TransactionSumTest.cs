/*
 * For every transaction with data and head, compares three sums: the line sum from the
 * business-case VAT amounts, the transaction's own VAT amounts and its payment types. Each
 * comparison adds an error or an info entry; a payment mismatch becomes a warning instead when any
 * line's business case is Einzahlung or Auszahlung. Entries carry the closing and transaction
 * numbers, and progress is reported per cash point closing.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using System;
using System.Linq;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests
{
    public class TransactionSumTest : AValidationTest
    {
        public TaxonomieJournalDataModel Model { get; set; }
        public TransactionSumTest(TaxonomieJournalDataModel pModel) : base(pName: "TransactionSumTest", pDescription: "Checks if the transaction is consistent by sums")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // A null model or closing list returns before InitMainProcess, so no progress is
            // started or ended.
            if (Model == null || Model.CashPointClosings == null)
            {
                return;
            }
            InitMainProcess(this.AppliedTestName, Model.CashPointClosings.Count);

            foreach (var cpc in Model.CashPointClosings)
            {
                // Skipped closings report no progress, because ReportMainProgress comes after this
                // check.
                if (cpc == null || cpc.transactions == null)
                {
                    continue;
                }

                ReportMainProgress(1);

                foreach (var TA in cpc.transactions)
                {
                    // Transactions without data container or head are skipped.
                    if (TA == null || TA.data == null || TA.head == null)
                    {
                        continue;
                    }

                    // Missing parts count as zero: a transaction without lines but with VAT
                    // amounts of 10 gives line sum 0 against tax sum 10, which is an error.
                    decimal lOnPerLineBasis = 0;

                    if (TA.data.lines != null)
                    {
                        // Sums the business-case amounts of the lines through
                        // TransactionLineList.GetTotalSum, not the item amounts.
                        lOnPerLineBasis = TA.data.lines.GetTotalSum();
                    }
                    
                    decimal lOnTotalTransactionBasis = 0;
                    if (TA.data.amounts_per_vat_id != null)
                    {
                        // Transaction-level VAT amounts, set on their own and not derived from the
                        // lines.
                        lOnTotalTransactionBasis = TA.data.amounts_per_vat_id.GetFullAmount();
                    }

                    decimal lPaymentTypesSum = 0;
                    if (TA.data.payment_types != null)
                    {
                        lPaymentTypesSum = TA.data.payment_types.GetTotalSum();
                    }

                    DataOriginInfo lDataOrigin = new DataOriginInfo()
                    {
                        CashpointClosingReference = new CashpointClosingReference()
                        {
                            CashpointClosingNumber = cpc.number,
                            TransactionNumber = TA.head.number
                        }
                    };

                    // The line sum is the expected value and the tax sum the current one.
                    var lValidationDetails = new ValidationDetails();
                    lValidationDetails.AddExpectedAndCurrentValue(lOnPerLineBasis, lOnTotalTransactionBasis);
                    if (lValidationDetails.HasValueMissmatch())
                    {
                        AddValidationError("lineSum does not match taxSum", lValidationDetails, lDataOrigin);
                    }
                    else
                    {
                        // Matches are logged as info as well, so every checked transaction
                        // produces exactly three entries.
                        AddValidationInfo("lineSum does match taxSum -> OK", lValidationDetails, lDataOrigin);
                    }

                    lValidationDetails = new ValidationDetails();
                    lValidationDetails.AddExpectedAndCurrentValue(lOnTotalTransactionBasis, lPaymentTypesSum);
                    if (lValidationDetails.HasValueMissmatch())
                    {
                        // ContainsType ignores null lines and lines without a business case, and
                        // one pay-in or pay-out line is enough to downgrade the mismatch: tax sum
                        // 0 against payments 50 with an Einzahlung line gives a warning, not an
                        // error.
                        if (TA.data.ContainsType(CashStatement.BusinessCase.BCTypeEnum.Einzahlung) ||
                                TA.data.ContainsType(CashStatement.BusinessCase.BCTypeEnum.Auszahlung))
                        {
                            AddValidationWarning("tax-sum does not have to match payment-sum, because there are undifferenciated payin- payout bcs on the receipt", lValidationDetails, lDataOrigin);
                        }
                        else
                        {
                            AddValidationError("tax-sum does not match payment-Sum", lValidationDetails, lDataOrigin);
                        }
                    }
                    else
                    {
                        AddValidationInfo("tax-sum does match payment-Sum -> OK", lValidationDetails, lDataOrigin);
                    }

                    lValidationDetails = new ValidationDetails();
                    // Compares the line sum directly with the payment sum, with the same pay-in
                    // and pay-out downgrade as the check above.
                    lValidationDetails.AddExpectedAndCurrentValue(lOnPerLineBasis, lPaymentTypesSum);
                    if (lValidationDetails.HasValueMissmatch())
                    {
                        if (TA.data.ContainsType(CashStatement.BusinessCase.BCTypeEnum.Einzahlung) || TA.data.ContainsType(CashStatement.BusinessCase.BCTypeEnum.Auszahlung))
                        {
                            AddValidationWarning("line sum does not have to match payment-sum, because there are payin- payout bcs on the receipt", lValidationDetails, lDataOrigin);
                        }
                        else
                        {
                            AddValidationError("line-sum does not match paymentSum", lValidationDetails, lDataOrigin);
                        }
                    }
                    else
                    {
                        AddValidationInfo("line-sum does not match paymentSum -> OK", lValidationDetails, lDataOrigin);
                    }
                }
            }
            ReportProcessEnded();
        }
    }
}
