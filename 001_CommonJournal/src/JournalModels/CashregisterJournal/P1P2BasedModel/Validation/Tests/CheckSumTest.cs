/*
 * Verifies the checksum records of a P1P2-based journal by summing the plain bytes of the records
 * each checksum covers and comparing that sum with the hex value stored in the checksum record.
 * The record list groups records under their checksum record, and the groups are visited in the
 * dictionary's enumeration order. The sum carries over from one group to the next, so each stored
 * checksum is compared against a cumulative total. A mismatch on the first group is only a warning
 * and later mismatches are errors; both also add a note to the checksum record.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class CheckSumTest : AP1P2BasedModelTest
    {
        private const string MISMATCH_MESSAGE = "Current checksum does not match expected checksum";
        private const string MATCH_MESSAGE = "Checksum matched";

        public CheckSumTest(P1P2BasedModel pEJALL) : base(pEJALL, "Checksum-recalculation-test","Recalculates all found checksums")
        {

        }

        public override void DoValidation()
        {

            // Running total shared by all groups. It is not reset between groups, so each expected
            // value includes the bytes of every earlier group.
            int checksum = 0;
            // Only the first group's mismatch is downgraded to a warning; this flag is cleared
            // after any group that reaches the comparison, whether it matched or not.
            bool first = true;
            
            if (P1P2BasedModel == null || P1P2BasedModel.FileInfo == null) return;
            if (P1P2BasedModel.RecordList == null) return;


            InitMainProcess("Checking", P1P2BasedModel.FileInfo.Count);
            var checksumRecord_groups = P1P2BasedModel.RecordList.GroupByChecksum();

            var records = P1P2BasedModel.RecordList;

            if (checksumRecord_groups != null)
            {
                foreach (KeyValuePair<P1P2BasedRecord, List<P1P2BasedRecord>> pair in checksumRecord_groups)
                {
                    IncreaseValidatedElementCount(1);
                    P1P2BasedRecord checksumRecord = pair.Key;

                    if (checksumRecord == null || checksumRecord.Content == null) continue;

                    List<P1P2BasedRecord> records_toggle = pair.Value;
                    string checksumContent = checksumRecord.Content.GetContentAsString(0);
                    // Field 0 holds the stored checksum as hex text. Unparsable text yields 0,
                    // which then mismatches any nonzero sum.
                    int currentChecksum = ConvertHexStringToInt(checksumContent);

                       
                    DataOriginInfo origin = GetDataOrigin(checksumRecord, records);
                    ValidationDetails details = new ValidationDetails();
                    if (records_toggle != null)
                    {
                        foreach (P1P2BasedRecord record in records_toggle)
                        {
                            // Only records that report themselves as checksum elements contribute,
                            // so other records in a group are ignored.
                            if (record != null && record.IsChecksumElement() && record.PlainBytes != null)
                            {
                                int recordSum = record.PlainBytes.BuildSum();

                                checksum += recordSum;
                            }
                        }
                    }

                    details.AddExpectedAndCurrentValue(checksum, currentChecksum);
                    if (details.HasValueMissmatch())
                    {
                        if (first)
                        {
                            checksumRecord.AddNote(NoteSender.Validation, MISMATCH_MESSAGE);
                            AddValidationWarning("Current checksum does not match expected checksum. just warning, because this is the first element", details, origin);
                        }
                        else
                        {
                            checksumRecord.AddNote(NoteSender.Validation, MISMATCH_MESSAGE);
                            AddValidationError(MISMATCH_MESSAGE,  details, origin);
                        }

                        // The total resynchronises to the stored value, so later groups add onto
                        // it and one bad checksum does not make every following one fail. For
                        // example, a sum of 500 against a stored 480 reports a mismatch, and the
                        // next group's bytes are then added to 480.
                        checksum = currentChecksum;
                    }
                    else
                    {
                        AddValidationInfo(MATCH_MESSAGE, details, origin);
                    }

                    first = false;

                }
            }

            ReportProcessEnded();
            return;

        }

    }
}
