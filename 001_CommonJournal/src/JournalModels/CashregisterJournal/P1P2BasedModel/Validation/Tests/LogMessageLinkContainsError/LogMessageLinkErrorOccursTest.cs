using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessageLinkContainsError
{
    /// <summary>
    /// Checks if the error in a logMessageLink is empty.
    /// If this isnt the case (that means, it contains a string) an error occured
    /// during the execution of the securityMechanism
    /// </summary>
    public class LogMessageLinkErrorOccursTest : AP1P2BasedModelTest
    {
        public LogMessageLinkErrorOccursTest(P1P2BasedModel pModel)
            : base(pModel, "LogMessageLink error-field is empty", "Checks, if the error-field of a LogMessageLink is NOT empty. This normally means, that an error occured, while communicating with the TSE")
        { }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            // Messages is reset on each run, so results from earlier runs are dropped.
            Messages = new GroupedValidationMessageList(null);

            if (P1P2BasedModel == null
                || P1P2BasedModel.RecordList == null)
                return;

            InitMainProcess("Testing", P1P2BasedModel.RecordList.Count);
            if (P1P2BasedModel.RecordList != null)
                foreach (P1P2BasedRecord record in P1P2BasedModel.RecordList)
                {
                    ReportMainProgress();

                    // Only link records are examined, while progress still counts all records.
                    if (record == null
                        || record.Classification == null
                        || record.Classification.ContentType != P2ContentType.LogMessageLink) continue;

                    //key for grouping
                    var dataOriginInfo = new Combined.IDEADescriptionStandard.General.DataOriginInfo(this)
                    {
                        IndexReference = P1P2BasedModel.RecordList.IndexOf(record) + 1
                    };

                    var validationDetails = new ValidationDetails();


                    if (record.Content == null)
                    {
                        AddValidationError("LogMessageLink has no content", validationDetails, dataOriginInfo);
                        continue;
                    }


                    //last field has to be the error field. That has to be empty, because otherwise there occurs 
                    //an error in the security
                    var errorBox = record.Content.GetContentAsString(2);

                    // Spaces are removed first, so a field padded with blanks counts as empty.
                    // Other whitespace, such as tabs, is kept.
                    if (errorBox != null) errorBox = errorBox.Replace(" ", "");


                    // A null or empty field after removing spaces means the security operation
                    // succeeded.
                    if (!string.IsNullOrEmpty(errorBox))
                    {
                        //only if there is something, it is an error
                        //if everyting worked fine, there is nothing in the errorslot
                        AddValidationError("LogMessageLink containing an error", null, dataOriginInfo);
                    }
                    else
                    {
                        AddValidationInfo("LogMessageLink does not contain any error", null, dataOriginInfo);
                    }
                }

            ReportProcessEnded();
        }

    }
}
