/*
 * Checks, receipt by receipt, whether the number of LogMessageLink records fits whether the
 * receipt must be secured. Records are grouped under their header.
 * ReceiptHasToBeSecuredDeterminationHelper decides from the header's record type and the group's
 * records whether a group must be secured. In such a group, fewer than two links is an error and
 * two or more gives an info. In any other group, a link or a null link list raises a warning.
 * Progress is counted per group.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.LogMessageLinksExists
{

    /// <summary>
    /// This test checks if a mandatory security link block is located inside a receipt
    /// </summary>
    public class LogMessageLinksExistsTest : AP1P2BasedModelTest
    {
        public LogMessageLinksExistsTest(P1P2BasedModel pModel)
            : base(pModel, "LogMessageLinks exists", "Checks if LogMessageLinks for securable receipt-Types exist")
        {
        }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            Messages = new GroupedValidationMessageList(null);

            if (P1P2BasedModel == null
                || P1P2BasedModel.RecordList == null) return;

            // Each key is a header record and its value is the records grouped under it. A null
            // result ends the test before any progress is started.
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> groupedRecords = P1P2BasedModel.RecordList.GroupByHeader();
            if (groupedRecords == null) return;

            InitMainProcess("Testing", groupedRecords.Count);

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> keyValuePair in groupedRecords)
            {
                ReportMainProgress();

                P1P2BasedRecord header = keyValuePair.Key;

                if (header == null
                    || header.Classification == null) continue;

                P1P2BasedRecordList groupedRecordList = keyValuePair.Value;

                if (groupedRecordList == null) continue;

                // The origin points at the header, so every message for a group is reported at the
                // start of its receipt.
                var dataOriginInfo = GetDataOrigin(header, P1P2BasedModel.RecordList);

                P1P2BasedRecordList linkList = groupedRecordList.GetRecordsByContentType(P2ContentType.LogMessageLink);

                if (IsSecureableRecord(header.Classification.RecordType, groupedRecordList))
                {
                    // Two links are expected per secured receipt. For example, one found link
                    // gives a mismatch of expected 2 against 1, and a null list counts as 0 found.
                    if (linkList == null || linkList.Count < 2)
                    {
                        var foundLinks = 0;
                        if (linkList != null) foundLinks = linkList.Count;

                        var validationDetails = new ValidationDetails(){Missmatch = new ValueMissmatch(2, foundLinks)};

                        AddValidationError("logMessageLink(s) are missing", validationDetails, dataOriginInfo);
                    }
                    else
                    {
                        // More than two links also end here, because only counts below two are
                        // reported as errors.
                        AddValidationInfo("Two LogMessage-Links contained", null, dataOriginInfo);
                    }

                }
                else
                {
                    // For a receipt that need not be secured, the warning fires when any link is
                    // found and also when the lookup returned null.
                    if (linkList == null || linkList.Count > 0)
                    {
                        AddValidationWarning("There are logMessageLinks data, that has not to be secured", null, dataOriginInfo);
                    }
                }
            }

            ReportProcessEnded();
        }


        /// <summary>
        /// This wrapper routes the decision to the shared helper, which ReceiptHasToBeSecuredTest
        /// also calls directly, so both tests judge groups the same way.
        /// </summary>
        private static bool IsSecureableRecord(P1ContentType pType, P1P2BasedRecordList pRecords)
        {
            return ReceiptHasToBeSecuredDeterminationHelper.ReceiptHasToBeSecured(pType, pRecords);
        }
    }
}
