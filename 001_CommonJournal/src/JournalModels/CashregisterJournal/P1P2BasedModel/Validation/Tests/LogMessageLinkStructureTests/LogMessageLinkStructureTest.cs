/*
 * Validates the shape of each LogMessageLink record, one record at a time. For every link it
 * checks that the content has exactly three fields, that field 0 converts from a hex string, that
 * field 1 reads as a long and that field 2 reads as a string, and it adds one error for each
 * failed check. A link that passes the three field checks also gets an info message. This happens
 * even when the field count was wrong, because that check does not set errorOccured. Progress is
 * reported once per record, so all records count toward the total, not only links.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using CytaNex.Helper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessageLinkStructureTests
{
    public class LogMessageLinkStructureTest : AP1P2BasedModelTest
    {
        public LogMessageLinkStructureTest(P1P2BasedModel pModel)
            : base(pModel, "LogMessageLink-structure-test", "Tests the structure of a logMessageLink")
        { }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            // Messages is replaced before the record list is checked, so a model without records
            // is left with an empty message list rather than results from an earlier run.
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
                        || record.Classification == null) continue;

                    // Only the three field checks set this flag, and it alone decides whether the
                    // closing info message is added.
                    var errorOccured = false;

                    //prüfe die Struktur des Verlinkungs-Blocks
                    if (record.Classification.ContentType == P2ContentType.LogMessageLink)
                    {

                        // IndexReference is the one-based position of the record in the full
                        // record list, so the first record gets 1. IndexOf returns the first
                        // matching position.
                        var dataOriginInfo = new Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                        {
                            IndexReference = P1P2BasedModel.RecordList.IndexOf(record) + 1
                        };

                        var validationDetails = new ValidationDetails();


                        if (record.Content == null)
                        {
                            AddValidationError("LogMessageLink has no content", validationDetails, dataOriginInfo);
                            // A link without content gets only this error, and the field checks
                            // are skipped.
                            continue;
                        }


                        //erste check ob die anzahl der Felder stimmt
                        if (record.Content.Count != 3)
                        {
                            var errorText = "Content of LogMessageLink has unexpected Length.";
                            // The mismatch holds the expected 3 against the actual count. For
                            // example, a two-field record is reported as 3 versus 2 and also gets
                            // the missing-error hint.
                            validationDetails.Missmatch = new ValueMissmatch(3, record.Content.Count);
                            if (record.Content.Count == 2)
                            {
                                errorText += " Maybe error-field is missing";
                            }
                            // This error does not stop the field checks below, so a short record
                            // can also get field errors. For example, reading field 2 of a
                            // two-field record may fail.
                            AddValidationError(errorText, validationDetails, dataOriginInfo);
                        }

                        //first field, security-mechanism, has to be a hexstring
                        var securityMechanism = record.Content.GetContentAsString(0);
                        try
                        {
                            // The converted bytes are discarded. Only whether the conversion
                            // throws matters.
                            ConvertHelper.HexStringToByteList(securityMechanism);
                        }
                        catch (System.Exception)
                        {
                            //I know, it is bad to do this
                            //the better solution would be to have a new function, that simply checks if the string is a valid hexstring...
                            //which will clear presently be a solution with bad performance...
                            errorOccured = true;
                            AddValidationError("Serial cannot be interpreted as hexadecimal value",
                                validationDetails, dataOriginInfo);
                        }

                        try
                        {
                            //has a convertible signature counter
                            record.Content.GetContentAsLong(1);
                        }
                        catch (System.Exception)
                        {
                            errorOccured = true;
                            AddValidationError("SignatureCounter cannot be interpreted as number",
                                validationDetails, dataOriginInfo);
                        }

                        //third field , error, has to be a string, so always true
                        try
                        {
                            record.Content.GetContentAsString(2);
                        }
                        catch (System.Exception)
                        {
                            errorOccured = true;
                            AddValidationError("Error cannot be interpreted as string",
                                validationDetails, dataOriginInfo);
                        }

                        // The info message reuses validationDetails, so it still carries the count
                        // mismatch if one was set above.
                        if (!errorOccured)
                        {
                            AddValidationInfo("Check logMessagesLink and found no errors ", validationDetails,
                                dataOriginInfo);
                        }
                    }
                }

            ReportProcessEnded();
        }

    }
}
