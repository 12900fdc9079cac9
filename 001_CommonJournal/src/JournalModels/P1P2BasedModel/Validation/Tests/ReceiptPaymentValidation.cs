/*
 * Reports payment records of registration receipts whose payment-type name is empty. Two content
 * layouts are recognised by field count: name and value, or id, name and value. Records of any
 * other length are skipped without an entry.
 */
using System.IO;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    
    public class ReceiptPaymentValidation : AP1P2BasedModelValidation
    {
        public ReceiptPaymentValidation(P1P2BasedModel pEJALL)
            : base(pEJALL, "ReceiptPaymentValidation", "")
        {

        }

        public override void DoValidation()
        {
            // Without a model or a record list the test returns before any progress is started.
            if (P1P2BasedModel == null) return;

            var allRecords = P1P2BasedModel.GetAllRecords();
            if (allRecords == null) return;

            InitMainProcess(AppliedTestName, allRecords.Count);
            foreach (P1P2BasedRecord record in allRecords)
            {
                ReportMainProgress(1);
                // Only registration-receipt records whose content type the query helper classes as
                // a payment are checked; records lacking a classification or content are ignored.
                if (record != null &&
                    record.Classification != null &&
                    record.Content != null &&
                    record.Classification.RecordType == P1ContentType.RegistrationReceipt &&
                    P1P2BasedModelQueryHelper.IsPaymentContentType(record.Classification.ContentType))
                {
                    string paymentTypeName;
                    // The field count selects the layout: with 2 fields the name is at index 0,
                    // and with 3 it is at index 1, after the payment id.
                    if (record.Content.Count == 2)
                    {
                        paymentTypeName = record.Content.GetContentAsString(0);
                        record.Content.GetContentAsDecimal(1);    // Payment Value
                    }
                    else if (record.Content.Count == 3)
                    {
                        record.Content.GetContentAsLong(0);         // PaymentID
                        paymentTypeName = record.Content.GetContentAsString(1);
                        record.Content.GetContentAsDecimal(2);    // Payment Value
                    }
                    else
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(paymentTypeName))
                    {
                        FileInfo file = record.DataOrigin.OriginalFile;
                        // The index is found by searching the full record list for this record,
                        // which gives its position in that list.
                        DataOriginInfo origin = new DataOriginInfo {OriginalFile = file, IndexReference = allRecords.IndexOf(record)};

                        AddValidationError("PaymentType is not fully set", new ValidationDetails(), origin);
                    }
                }
            }
            ReportProcessEnded();
        }

        
    }
}
