/*
 * Checks that each LogMessageLink refers to a transaction log message whose operation type fits
 * where the link sits in the journal. The expected type is derived from the record after the link.
 * The link's hex security-mechanism field and its signature counter are used to fetch the log
 * message through GetLogMessageOfSecurity. That message must have application data of type LogTra
 * with transaction data before its operation type is compared with the expected one. Any failed
 * step along this chain adds one message and moves on to the next link.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using CytaNex.Helper;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.Meta;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessagePosition
{
    public class LogMessagePositionTest : AP1P2BasedModelTest
    {
        public LogMessagePositionTest(P1P2BasedModel pModel)
            : base(pModel, "LogMessageLink-PositionTest", "Checks, if the logMessageLinks are created at correct positions in the journal and if the correct TSE-operationType was called. (first link has to refer to a start-transaction-message, last link referes to an finsh-transaction-message)")
        { }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            // Messages is rebuilt on every run, so results of an earlier run do not remain.
            Messages = new GroupedValidationMessageList(null);

            if (P1P2BasedModel == null
                   || P1P2BasedModel.RecordList == null)
                return;

            InitMainProcess("Testing", P1P2BasedModel.RecordList.Count);
            if (P1P2BasedModel.RecordList != null)
                foreach (P1P2BasedRecord record in P1P2BasedModel.RecordList)
                {
                    ReportMainProgress();

                    if (record == null
                        || record.Classification == null
                        || record.Classification.ContentType != P2ContentType.LogMessageLink) continue;

                    //key for grouping
                    var dataOriginInfo = new Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                    {
                        IndexReference = P1P2BasedModel.RecordList.IndexOf(record) + 1
                    };

                    // The same details object is passed with the lookup messages below; it gets a
                    // mismatch only at the final comparison.
                    var validationDetails = new ValidationDetails();

                    if (record.Content == null)
                    {
                        AddValidationError("LogMessageLink has no content", validationDetails, dataOriginInfo);
                        continue;
                    }

                    // GetNextRecord gives the record after this link, or null at the end of the
                    // list. Only the kind of that record matters here.
                    P1P2BasedRecord nextRecord = P1P2BasedModel.RecordList.GetNextRecord(record);

                    // The default is finish, so a next record that is not a header, verification
                    // text or checksum keeps the finish expectation.
                    var logMessageLinkOperationType = OperationType.FinishTransaction;

                    // A link followed by a header, a verification text or a checksum is expected
                    // to start a transaction; a link that is the last record closes one. Example:
                    // link then header gives StartTransaction; link then item line gives
                    // FinishTransaction.
                    if (nextRecord != null)
                    {
                        if (nextRecord.IsHeader())
                        {
                            logMessageLinkOperationType = OperationType.StartTransaction;
                        }

                        if (nextRecord.IsVerificationText())
                        {
                            logMessageLinkOperationType = OperationType.StartTransaction;
                        }

                        if (nextRecord.IsCheckSum())
                        {
                            logMessageLinkOperationType = OperationType.StartTransaction;
                        }
                    }
                    else
                    {
                        logMessageLinkOperationType = OperationType.FinishTransaction;
                    }


                    // Field 1 is the signature counter and field 0 is the security mechanism as
                    // hex. Both are read before the counter is checked.
                    var signatureCounter = record.Content.GetContentAsLong(1);
                    var securityMechanism = ConvertHelper.HexStringToByteList(record.Content.GetContentAsString(0));

                    // A counter of 0 is treated as unset, so no log message lookup is attempted.
                    if (signatureCounter == 0)
                    {
                        AddValidationError("SignatureCounter not set", null, dataOriginInfo);
                        continue;
                    }

                    // The lookup is keyed by mechanism and counter together. A null result means
                    // no matching log message was found.
                    var logMessage = GetLogMessageOfSecurity(securityMechanism, signatureCounter);

                    if (logMessage == null)
                    {
                        AddValidationError("LogMessage " + signatureCounter + " not found", validationDetails, dataOriginInfo);
                        continue;
                    }

                    if (logMessage.ApplicationData == null)
                    {
                        AddValidationWarning("Referernced logMessage invalid", validationDetails, dataOriginInfo);
                        continue;
                    }

                    // Only LogTra messages are accepted here. Any other certified data type is
                    // reported as an error, because only transaction data carries the operation
                    // type compared below.
                    if (logMessage.ApplicationData.CertifiedDataType != CertifiedDataType.LogTra)
                    {
                        AddValidationError("Referenced logMessage is not a transaction-message", validationDetails, dataOriginInfo);
                        continue;
                    }

                    // The as-cast yields null when the certified data is not a
                    // CertifiedDataTransaction. That case is reported as info, not as an error.
                    var transactionData = logMessage.ApplicationData.CertifiedData as CertifiedDataTransaction;

                    if (transactionData == null)
                    {
                        AddValidationInfo("no transactionData in logMessage", validationDetails, dataOriginInfo);
                        continue;
                    }

                    // Both operation types are compared as their enum names. For example, an
                    // expected StartTransaction against a found FinishTransaction is a mismatch.
                    validationDetails.Missmatch = new StringMissmatch(logMessageLinkOperationType.ToString(), transactionData.OperationType.ToString());

                    // Whether this is an error or an info depends only on the mismatch set just
                    // above.
                    if (validationDetails.HasValueMissmatch())
                    {
                        AddValidationError("OperationType is not correct referencing the position the link is", validationDetails, dataOriginInfo);
                    }
                    else
                    {
                        AddValidationInfo("OperationTyp matches with the position the link is located", validationDetails, dataOriginInfo);
                    }
                }

            ReportProcessEnded();
        }

    }
}
