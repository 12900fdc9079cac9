/*
 * Validates each record whose content type is LogMessageLink by reading the log-message counter
 * from field 1 and the hex serial from field 0, fetching the referenced log message through the
 * base class's GetLogMessageOfSecurity, and comparing that message's serial number with the
 * record's serial. Each record adds at most one entry: an error for a zero counter, an empty
 * serial, a missing log message or a serial mismatch, or an info entry when the serials agree.
 * Every entry is tagged with the record's position from GetDataOrigin. Messages is replaced before
 * the loop, so entries from an earlier run of this test are dropped.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.SecurityReference
{
    /// <summary>
    /// Checks, if the references to the linked record are suitable
    /// </summary>
    public class SecurityReferenceTest : AP1P2BasedModelTest
    {
        public SecurityReferenceTest(P1P2BasedModel pEJALLExternalSecurity) : base(pEJALLExternalSecurity, "References (LogMessageLinks) integrity"
            , "Check if the referenced logMessage exists")
        {
        }
        
        public override void DoValidation()
        {
            if (P1P2BasedModel == null)
                return;

            // A new list is assigned on each run, so calling DoValidation twice does not add the
            // second run's entries to the first run's.
            Messages = new GroupedValidationMessageList();

            P1P2BasedModel pl = P1P2BasedModel;
            if (pl != null)
            {
                if (pl.RecordList != null)
                {
                    // The total is the size of the whole record list, not the number of link
                    // records the loop below visits.
                    InitMainProcess("Testing", pl.RecordList.Count);

                    var securityObjects = pl.RecordList.GetRecordsByContentType(P2ContentType.LogMessageLink);
                    if (securityObjects != null)
                    {
                        foreach (var record in securityObjects)
                        {
                            if (record != null)
                            {
                                if (record.Content != null)
                                {
                                    DataOriginInfo gDataOrigin = GetDataOrigin(record, pl.RecordList);

                                    // A counter of zero is treated as not set, and it is checked
                                    // before the serial, so a record missing both gets only the
                                    // counter error.
                                    long logMessageNumber = record.Content.GetContentAsLong(1);
                                    if (logMessageNumber == 0)
                                    {
                                        AddValidationError("SignatureCounter not set", null, gDataOrigin);
                                        continue;
                                    }

                                    string serial = record.Content.GetContentAsString(0);
                                    if (string.IsNullOrEmpty(serial))
                                    {
                                        AddValidationError("Serial of tse is not set", null, gDataOrigin);
                                        continue;
                                    }
                                    
                                    ByteList serialList =
                                        CytaNex.Helper.ConvertHelper.HexStringToByteList(serial);
                                    // The lookup is keyed by the serial bytes together with the
                                    // counter; null means no log message matches that pair.
                                    LogMessage logMessage = GetLogMessageOfSecurity(serialList,
                                        logMessageNumber);

                                    // The details object is filled only on a serial mismatch; the
                                    // info entry carries it empty.
                                    ValidationDetails addDetails = new ValidationDetails();
                                    if (logMessage == null)
                                    {
                                        AddValidationError("LogMessage " + logMessageNumber + " not found", null, gDataOrigin);
                                        continue;
                                    }

                                    // If the log message has no ProtocolData or no SerialNumber,
                                    // no entry is added and the loop moves to the next record.
                                    if (logMessage.ProtocolData != null)
                                    {
                                        if (logMessage.ProtocolData.SerialNumber != null)
                                        {
                                            ByteList refSerialList =
                                                CytaNex.Helper.ConvertHelper.HexStringToByteList(
                                                    serial);

                                            // On a mismatch the record's serial is stored as the
                                            // expected value and the log message's serial as the
                                            // current value.
                                            if (!logMessage.ProtocolData.SerialNumber.Equals(refSerialList))
                                            {
                                                addDetails.AddExpectedAndCurrentValue(refSerialList,
                                                    logMessage.ProtocolData.SerialNumber);
                                                AddValidationError("LogMessage does not belong to this TSE", addDetails, gDataOrigin);
                                                continue;
                                            }
                                            else // Links are verified, go on
                                            {
                                                AddValidationInfo("LogMessage " + logMessageNumber + " found", addDetails, gDataOrigin);
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Called after the loop, and also when the record list is null, which closes the
            // progress started above.
            ReportProcessEnded();
        }
    }
}
