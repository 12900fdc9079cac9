/*
 * For every receipt group that the shared helper says must be secured, checks that the group holds
 * at least one LogMessageLink record. Records are grouped under their header. A secured group gets
 * an info, and an unsecured one gets an error naming the header's record type. Groups that need
 * not be secured produce no message. Unlike LogMessageLinksExistsTest, a single link is enough
 * here.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.MiscProcessSecuredTest
{
    public class ReceiptHasToBeSecuredTest : AP1P2BasedModelTest
    {
        public ReceiptHasToBeSecuredTest(P1P2BasedModel pModel)
            : base(pModel, "Nec. Receipts secured", "Tests, if a receipt must be secured, is secured")
        { }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            if (P1P2BasedModel.RecordList == null) return;

            var groupedList = P1P2BasedModel.RecordList.GroupByHeader();

            if (groupedList != null)
            {
                InitMainProcess(AppliedTestName, groupedList.Count);
                foreach (var keyValuePair in groupedList)
                {
                    ReportMainProgress();
                    P1P2BasedRecord header = keyValuePair.Key;
                    if (header == null) continue;
                    if (header.Classification == null) continue;
                    P1P2BasedRecordList groupedRecords = keyValuePair.Value;

                    P1ContentType headerType = header.Classification.RecordType;

                    // The group list goes to the helper even when it is null. The null check below
                    // only guards the link lookup.
                    if (ReceiptHasToBeSecuredDeterminationHelper.ReceiptHasToBeSecured(headerType, groupedRecords))
                    {
                        bool isSecured = false;
                        if (groupedRecords != null)
                        {
                            var logMessageLinks = groupedRecords.GetRecordsByContentType(P2ContentType.LogMessageLink);
                            // Any count above zero counts as secured. A null lookup result, or a
                            // null group, counts as unsecured.
                            isSecured = logMessageLinks != null && logMessageLinks.Count > 0;
                        }

                        var dataOriginInfo = GetDataOrigin(header, P1P2BasedModel.RecordList);
                        if (!isSecured)
                        {
                            AddValidationError("Receipt that normally has to be secured is not secured: " + headerType, null, dataOriginInfo);
                        }
                        else
                        {
                            AddValidationInfo("Receipt that normally has to be secured is secured: " + headerType, null, dataOriginInfo);
                        }
                    }
                }
            }
            // This is also called when grouping returned null, in which case InitMainProcess was
            // never called.
            ReportProcessEnded();
        }
    }
}
