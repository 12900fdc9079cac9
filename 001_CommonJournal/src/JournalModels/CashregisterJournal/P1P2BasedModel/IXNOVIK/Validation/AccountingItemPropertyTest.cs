/*
 * Checks, for TSE-version journals only, that PLU and department records name an accounting item
 * type known to the PluType enum. DoValidation gathers PLU records and then department records
 * into one list and starts a process sized to that list. It hands each record to CheckItem.
 * CheckItem reads the type field, maps English names through PluTypeStringMapper and parses the
 * result case-insensitively. Each record with content yields an info, a warning or an error.
 */
using System;
using Common_Journal.General.Logging;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Fixes;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation
{
    public class AccountingItemPropertyTest : AP1P2BasedModelTest
    {
        public AccountingItemPropertyTest(P1P2BasedModel pP1P2BasedModel) : base(pP1P2BasedModel, "AccouningItemPropertyTest", "Checks, if properties of accountingItems (PLU, departments) are set and have valid values") { }

        public override void DoValidation()
        {
            // Non-TSE journals return before a process is started, so no progress and no end is
            // reported for them.
            if (!IsTSEVersion())
            {
                return;
            }

            var p1p2BasedModel = P1P2BasedModel;
            var recordList = p1p2BasedModel?.RecordList;

            if (recordList == null) return;

            // PLU records are added first, so all their results come before the department
            // results.
            var pluRecords = recordList.GetRecordsByContentType(P2ContentType.Plu);
            var departmentRecords = recordList.GetRecordsByContentType(P2ContentType.Department);

            var combinedRecords = new P1P2BasedRecordList(null);
            combinedRecords.AddRange(pluRecords);
            combinedRecords.AddRange(departmentRecords);
            
            if (combinedRecords == null) return;
            

            InitMainProcess(AppliedTestName, combinedRecords.Count);
            
            foreach (var recordToCheck in combinedRecords)
            {
                CheckItem(recordToCheck);
                ReportMainProgress();
            }

            ReportProcessEnded();
        }

        private void CheckItem(P1P2BasedRecord pItem)
        {
            if (pItem == null || pItem.Content == null) return;

            DataOriginInfo origin = GetDataOrigin(pItem, P1P2BasedModel.RecordList);

            var itemPosition = 15;

            // The type sits at field 8 in PLU records and at field 6 in department records.
            if (pItem.Classification.ContentType == P2ContentType.Plu)
            {
                itemPosition = 8;
            }
            else if (pItem.Classification.ContentType == P2ContentType.Department)
            {
                itemPosition = 6;
            }
            else
            {
                AddValidationWarning("Unsupported type: " + pItem.Classification.ContentType.ToString(), null, origin);
                return;
            }

            var accountableItemType = pItem.Content.GetContentAsString(itemPosition);
            
            // An empty or missing type field is reported as an error of its own and is not
            // compared against the PluType values.
            if(string.IsNullOrEmpty(accountableItemType))
            {
                AddValidationError("accountableItemType is not set", (ValidationDetails)null, origin);
                return;
            }

            // Mapping first lets an English name such as Coupon be checked as Gutschein. The
            // mapped value is what the details show as the current value.
            accountableItemType = PluTypeStringMapper.Map(accountableItemType);
            var expectedValue = EnumHelper.GetPossibleValues(typeof(PluType));

            var details = new ValidationDetails();
            details.AddExpectedAndCurrentValue(expectedValue, accountableItemType );

            try
            {
                // With ignoreCase set, a name that differs only in letter case still passes. A
                // name that matches no PluType member throws, and the catch below turns that into
                // an error.
                var parsedItemType = (PluType) System.Enum.Parse(typeof(PluType), accountableItemType, true);
                AddValidationInfo("accountableItemType has expected value", details, origin);
            }
            catch (System.Exception)
            {
                AddValidationError("accountableItemType has not an expected value", details, origin);
            }
            
            

        }

        
    }
}
