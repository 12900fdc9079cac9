/*
 * Reports registration-receipt payment records whose payment type is empty. DoValidation walks the
 * flat record list once and keeps only RegistrationReceipt records whose content type the query
 * helper accepts as a payment. It reads the type from the position that the content length
 * dictates and raises one validation error per record with a null or empty type.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class ReceiptPaymentValidation : AP1P2BasedModelTest
    {
        public ReceiptPaymentValidation(P1P2BasedModel pEJALL) : base(pEJALL, "ReceiptPaymentValidation", "")
        {
        }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null)
            {
                return;
            }

            var records = P1P2BasedModel.RecordList;
            if (records == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName, records.Count);

            foreach (var record in records)
            {
                ReportMainProgress();
                if (record == null || record.Classification == null || record.Content == null)
                {
                    continue;
                }

                if (record.Classification.RecordType != P1ContentType.RegistrationReceipt || !P1P2BasedModelQueryHelper.IsPaymentContentType(record.Classification.ContentType))
                {
                    continue;
                }
                string paymentType;
                // Two values mean type then amount, e.g. ["cash", 12.50]. Three values put a
                // number in front, e.g. [1, "cash", 12.50], which moves the type to index 1.
                if (record.Content.Count == 2)
                {
                    paymentType = record.Content.GetContentAsString(0);
                    record.Content.GetContentAsDecimal(1);
                }
                else if (record.Content.Count == 3)
                {
                    record.Content.GetContentAsLong(0);
                    paymentType = record.Content.GetContentAsString(1);
                    record.Content.GetContentAsDecimal(2);
                }
                else
                {
                    // Records with any other number of values are skipped without a report.
                    continue;
                }

                if (!string.IsNullOrEmpty(paymentType))
                {
                    continue;
                }
                // The data origin is looked up only for records that fail the check.
                var dataOrigin = GetDataOrigin(record, records);
                AddValidationError("PaymentType is not fully set", new ValidationDetails(), dataOrigin);
            }

            ReportProcessEnded();
        }
    }
}
