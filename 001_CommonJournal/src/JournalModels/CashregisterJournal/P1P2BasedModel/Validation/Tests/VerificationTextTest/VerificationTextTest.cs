/*
 * For each record holding a receipt verification text, rebuilds a log message from that text with
 * VerificationTextConverter, fetches the stored log message with the same serial number and
 * signature counter, and compares the byte forms of both with ByteArrayDifference. Conversion
 * failures and a missing stored message are errors, while failures while building the difference
 * are warnings. The difference is turned into ValidationDetails with expected value 0 and current
 * value the number of difference entries, so any difference yields an error and none yields an
 * info entry. Progress advances once per verification-text record.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Exceptions;
using CytaNex.Helper.ByteList.ByteDif;
using CytaNex.IF;
using CytaNex.LogMessages;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.VerificationTextTest
{
    /// <summary>
    /// Tests, if the verification-text is converted to the correct logMessage
    /// </summary>
    public class VerificationTextTest : AP1P2BasedModelTest
    {
        public VerificationTextTest(P1P2BasedModel pModel) : base(pModel, "VerificationText-Verification"
            , "Tests, if the verification-text can be translated to the original logMessage")
        {
        }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null)
                return;

            P1P2BasedModel pl = P1P2BasedModel;
            if (pl == null || pl.RecordList == null)
                return;
            
            var recordsWithVerificationText =
                pl.RecordList.GetRecordsByContentType(P2ContentType.ReceiptVerificationText);
            // With no verification-text records the method returns before InitMainProcess, so no
            // progress is reported at all.
            if (recordsWithVerificationText == null || recordsWithVerificationText.Count == 0)
            {
                return;
            }

            InitMainProcess(AppliedTestName, recordsWithVerificationText.Count);

            foreach (var record in recordsWithVerificationText)
            {
                ReportMainProgress(1);
                if (record != null)
                {
                    if (record.Content != null)
                    {
                        // The text is read from field 0 of the record's content.
                        var verificationText = record.Content.GetContentAsString(0);
                        DataOriginInfo gDataOrigin = GetDataOrigin(record, pl.RecordList);

                        LogMessage logMessage;
                        // Any exception from the converter becomes one error for this record, and
                        // the loop carries on with the next record.
                        try
                        {
                            logMessage = VerificationTextConverter.Convert(verificationText);
                        }
                        catch (Exception)
                        {
                            AddValidationError("VerificationText could not be interpreted", null, gDataOrigin);
                            continue;
                        }

                        if (logMessage == null || logMessage.ProtocolData == null)
                        {
                            AddValidationError("LogMessage cannot be parsed from verification-Text", null, gDataOrigin);
                            continue;
                        }

                        // The rebuilt message is serialized here and compared later against the
                        // stored message's serialization.
                        var blFromWording = logMessage.ToByteArray();
                        if (logMessage.ProtocolData == null)
                        {
                            AddValidationError("LogMessage cannot be parsed from verification-Text", null, gDataOrigin);
                            continue;
                        }
                        // The serial and counter come from the rebuilt message itself, so a text
                        // naming a counter that is absent from the stored data gives the not-found
                        // error.
                        LogMessage realLogMessage = GetLogMessageOfSecurity(logMessage.ProtocolData.SerialNumber, logMessage.ProtocolData.SignatureCounter);
                        if (realLogMessage == null)
                        {
                            AddValidationError("OriginalLogMessage cannot be found", null, gDataOrigin); 
                            continue;
                        }
                        var blFromHexFile = realLogMessage.ToByteArray();

                        List<int> diff = new List<int>();

                        try
                        {
                            // The initial empty list is replaced by the result of CreateDif; an
                            // exception here yields a warning and skips the record.
                            diff = ByteArrayDifference.CreateDif(blFromWording, blFromHexFile);
                        }
                        catch (Exception)
                        {
                            AddValidationWarning("there was an error creating the difference",null,gDataOrigin);
                            continue;
                        }

                        if(diff == null)
                            AddValidationWarning("there was an error creating the difference", null, gDataOrigin);
                        else
                        {
                            ValidationDetails addDetails = new ValidationDetails();
                            // For example, 3 difference entries give expected 0 and current 3, a
                            // mismatch that yields the error, while 0 entries match and yield the
                            // info entry.
                            addDetails.AddExpectedAndCurrentValue(0m, (decimal)diff.Count);

                            if (addDetails.HasValueMissmatch())
                                AddValidationError("LogMessage is not equal to original", addDetails, gDataOrigin);
                            else
                                AddValidationInfo("LogMessage from text is equal to original-logmessage", addDetails,
                                    gDataOrigin);
                        }
                    }
                }
            }
            // Ends the progress started with one step per verification-text record.
            ReportProcessEnded();
        }
    }
}
