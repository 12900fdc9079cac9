/*
 * Finds LogMessageLink records that refer to the same log message as an earlier link. A reference
 * is the pair of the security-mechanism string in field 0 and the signature counter in field 1.
 * Links are checked in list order, so the first reference to a pair is accepted and every later
 * one with the same pair is an error.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.MultipleReferenceTest
{
    public class LogMessageMultipleReferenceTest : AP1P2BasedModelTest
    {
        public LogMessageMultipleReferenceTest(P1P2BasedModel pModel)
            : base(pModel, "Multiple references to logMessages", "checks, if multiple references to one logMessage exists")
        { }


        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            if (P1P2BasedModel.RecordList == null) return;

            var logMessageRecords = P1P2BasedModel.RecordList.GetRecordsByContentType(P2ContentType.LogMessageLink);

            //key = securityMechanism, value = signatureCounters
            var checkedData = new Dictionary<string, List<long>>();

            if (logMessageRecords != null)
            {
                InitMainProcess("Checking multiple refernces", logMessageRecords.Count);
                foreach (P1P2BasedRecord recordToCheck in logMessageRecords)
                {
                    ReportMainProgress();

                    if (recordToCheck == null) continue;
                    if (recordToCheck.Content == null) continue;
                    var dataOriginInfo = new Combined.IDEADescriptionStandard.General.DataOriginInfo(this) { IndexReference = P1P2BasedModel.RecordList.IndexOf(recordToCheck) + 1 };

                    var signatureCounter = recordToCheck.Content.GetContentAsLong(1);

                    // A counter of 0 means unset. Such a link is reported here and never added to
                    // the seen counters, so each zero-counter link gets this error rather than the
                    // duplicate error.
                    if (signatureCounter == 0)
                    {
                        AddValidationError("SignatureCounter is not set", null, dataOriginInfo);
                        continue;
                    }

                    var securityMechanism = recordToCheck.Content.GetContentAsString(0);

                    // Links with an empty mechanism are skipped without any message.
                    if (string.IsNullOrEmpty(securityMechanism)) continue;

                    if (!checkedData.ContainsKey(securityMechanism))
                    {
                        checkedData.Add(securityMechanism, new List<long>());
                    }

                    var tempSignatureCounters = checkedData[securityMechanism];
                    if (tempSignatureCounters == null) continue;

                    // For example, links (A,5), (B,5), (A,5) give one error, on the third link.
                    // Counter 5 under B is a separate entry from counter 5 under A.
                    if (tempSignatureCounters.Contains(signatureCounter))
                    {
                        AddValidationError("LogMessage is referenced multiple times", null, dataOriginInfo);
                    }
                    else
                    {
                        tempSignatureCounters.Add(signatureCounter);
                    }
                }
            }

            // This is reached even when no link list was found, without InitMainProcess having
            // been called.
            ReportProcessEnded();
        }
    }
}
