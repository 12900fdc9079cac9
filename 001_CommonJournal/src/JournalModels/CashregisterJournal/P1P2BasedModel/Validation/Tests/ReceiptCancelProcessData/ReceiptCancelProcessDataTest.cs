/*
 * Checks that a receipt group containing a ReceiptCancel record is closed in the secured data with
 * process data containing "AVBelegabbruch". Records are grouped under their header. Training
 * receipts only get an info message and are left to another test. For each remaining group, the
 * group's LogMessageLinks are resolved to log messages and the first finish-transaction message is
 * taken. Its process data is read as ASCII text and searched for the marker. Groups without a
 * cancel record, resolved messages or transaction process data are skipped without a message.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.General.Validation;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.Helper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.ReceiptCancelProcessData
{
    public class ReceiptCancelProcessDataTest : AP1P2BasedModelTest
    {
        public ReceiptCancelProcessDataTest(P1P2BasedModel pModel)
            : base(pModel, "ReceiptCancelProcessDataTest", "checks the processData, if a receipt was canceled")
        {
        }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            if (P1P2BasedModel.RecordList == null) return;

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> groupedRecords = P1P2BasedModel.RecordList.GroupByHeader();
            if (groupedRecords == null) return;
            InitMainProcess(AppliedTestName, groupedRecords.Count);


            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> recordKeyValuePair in groupedRecords)
            {
                ReportMainProgress();
                P1P2BasedRecord header = recordKeyValuePair.Key;
                P1P2BasedRecordList records = recordKeyValuePair.Value;
                if (records == null) continue;
                if (header == null) continue;

                // The one-based index of the header is used, so messages point to the start of the
                // receipt.
                var sectionInfo = new Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                {
                    IndexReference = P1P2BasedModel.RecordList.IndexOf(header) + 1
                };
                // This runs before the search for a cancel record, so every training receipt gets
                // this info even if it has no cancel record.
                if (header.IsAnyTrainingRecord())
                {
                    AddValidationInfo("ReceiptCancel of trainingReceipt has to contain AVTraining. Another test will check that", null, sectionInfo);
                    continue;
                }

                P1P2BasedRecord receiptCancelRecord = records.GetRecordByContentType(P2ContentType.ReceiptCancel);
                if (receiptCancelRecord == null) continue;

                //get LogMessageLinks from Journal
                var logMessageLinks = records.GetLogMessageLinks();

                //get the corresponding logMessages of the security
                LogMessages logMessages = ResolveLogMessagesByLinks(logMessageLinks);
                // A null result skips the group silently.
                if (logMessages == null) continue;

                // The process data of the first finish-transaction message is what gets checked.
                // For a receipt that was started and finished once, that is its single finish
                // message.
                LogMessage startMessage = logMessages.GetFirstFinishTransactionMessage();
                if (startMessage == null || startMessage.ApplicationData == null || startMessage.ApplicationData.CertifiedData == null)
                    continue;
                var startTransactionMessage = startMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;

                if (startTransactionMessage == null || startTransactionMessage.ProcessData == null) continue;

                var processDataString = startTransactionMessage.ProcessData.PlainContent.ToAsciiString();

                // Contains is a case-sensitive substring test, so the marker may appear anywhere
                // in the text. Null or empty process data counts as missing the marker.
                if (string.IsNullOrEmpty(processDataString) || !processDataString.Contains("AVBelegabbruch"))
                {
                    AddValidationError("ReceiptCancel did not end with AVBelegabbruch in securitydata", null, sectionInfo);
                }
                else
                {
                    AddValidationInfo("receiptCancel ends with processData AVBelegabbruch in security-data", null, sectionInfo);
                }
            }

            ReportProcessEnded();

        }
    }
}
