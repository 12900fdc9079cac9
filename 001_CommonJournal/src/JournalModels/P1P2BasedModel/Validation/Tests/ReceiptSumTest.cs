/*
 * Checks each registration receipt for consistent totals by grouping records under their header
 * and comparing position sums with the receipt's tax and payment sums. The query helper computes
 * all four sums in the mode chosen from the model's runtime type. The tax comparison decides the
 * outcome, and the payment comparison only decides between error and warning when the tax sums
 * differ.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    public class ReceiptSumTest : AP1P2BasedModelValidation
    {
        public ReceiptSumTest(P1P2BasedModel pEJALL)
            : base(pEJALL, "Receipt-sum-test", "checks if the total-sum of receipt is consistent with position-values")
        {

        }

        public override void DoValidation()
        {
            P1P2BasedModel model = P1P2BasedModel;
            // The query helpers interpret record layouts differently for IXNOVIK and EJALL, so the
            // mode follows the runtime type.
            QueryMode mode = (model is IXNOVIK.IXNOVIK) ? QueryMode.IXNOVIK : QueryMode.EJALL;
            
            // Each group pairs a header record with the records under it; progress counts groups,
            // while only registration-receipt groups count as validated elements.
            var receipts = model.RecordList.GroupByHeader();
            InitMainProcess(AppliedTestName, receipts.Count);
            
            foreach (var r in receipts)
            {
                ReportMainProgress(1);
                var header = r.Key;
                if (header != null && header.Classification != null && header.Classification.RecordType == P1ContentType.RegistrationReceipt)
                {
                    IncreaseValidatedElementCount(1);
                    var origin = CreateDataOriginFromRecord(header, model.GetAllRecords());
                    if(ContainsNotImplmentedPosition(r.Value))
                    {
                        AddValidationWarning("Receipt contains not implemented position. skipping", new ValidationDetails(), origin);
                        continue;
                    }
                    
                    // Total-value-test
                    decimal taxTotalSum = P1P2BasedModelQueryHelper.GetTotalSumFromReceiptTaxes(r.Value, mode);
                    decimal paymentSum = P1P2BasedModelQueryHelper.GetTotalSumFromReceiptPayment(r.Value, mode);

                    // The two position sums come from the same helper call and differ only in its
                    // last argument; the sum computed with true is compared with the tax total,
                    // and the one computed with false with the payment total.
                    decimal positionSum = P1P2BasedModelQueryHelper.GetTotalSumOfPositions(r.Value, mode, false);
                    decimal posSum = P1P2BasedModelQueryHelper.GetTotalSumOfPositions(r.Value, mode, true);

                    var valueTaxRefValues = new ValidationDetails();
                    valueTaxRefValues.AddExpectedAndCurrentValue(taxTotalSum, posSum);

                    var valuePaymentRefValues = new ValidationDetails();
                    valuePaymentRefValues.AddExpectedAndCurrentValue(paymentSum, positionSum);

                    // A tax match gives info whatever the payment sum. A tax mismatch with a
                    // payment mismatch gives an error, and a tax mismatch with a payment match
                    // gives a warning. Example: tax total 10.00 against 9.50, payment total 10.00
                    // against 10.00, gives a warning.
                    if (valueTaxRefValues.HasValueMissmatch())
                    {
                        if (valuePaymentRefValues.HasValueMissmatch())
                        {
                            // The note is attached to the header so the finding appears on the
                            // receipt itself; the reported details carry the tax comparison even
                            // when the payment sum also differs.
                            header.AddNote(NoteSender.Validation, "position-sum does not match with taxes- and payment-sum of receipt");
                            AddValidationError("position-sum does not match with taxes- and payment-sum of receipt", valueTaxRefValues, origin);
                        }
                        else
                        {
                            header.AddNote(NoteSender.Validation, "position-sum does not match with taxes-sum of receipt, but payment-sum matches");
                            AddValidationWarning("position-sum does not match with taxes-sum of receipt, but payment-sum matches", valueTaxRefValues, origin);
                        }

                    }
                    else
                    {
                        AddValidationInfo("position-sum does match with total-sum of receipt", valueTaxRefValues, origin);
                    }
                }
            }
            ReportProcessEnded();
        }

        private static bool ContainsNotImplmentedPosition(P1P2BasedRecordList pRecords)
        {
            return false;
        }
    }
}
