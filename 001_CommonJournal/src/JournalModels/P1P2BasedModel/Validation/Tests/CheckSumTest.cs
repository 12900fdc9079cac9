/*
 * Recomputes the checksums in a P1P2-based model and compares each with the value stored in its
 * checksum record. Records are grouped by the checksum record they belong to. The byte sums of
 * checksum elements are added to one running total that carries across groups, so each stored
 * value is compared as a cumulative figure. The first mismatch is only a warning, later ones are
 * errors, and matches are logged as info.
 */
using System;
using System.Linq;
using Common_Journal.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    public class CheckSumTest : AP1P2BasedModelValidation
    {
        private const String MISSMATCH_MESSAGE = "Current checksum does not match expected checksum";
        private const String MATCH_MESSAGE = "Checksum matched";




        public CheckSumTest( P1P2BasedModel pEJALL) : base(pEJALL, "Checksum-recalculation-test", "Recalculates all found checksums")
        {
        }

        public override void DoValidation()
        {
            // Not reset per group: group 1 elements summing to 100 match a stored 100, then group
            // 2 adding 50 is compared against a stored 150.
            var totalSum = 0;
            var firstReport = true;
            

            

            InitMainProcess("Checking", P1P2BasedModel.Files.Count);

            var recordsByChecksum = P1P2BasedModel.RecordList.GroupByChecksum();
            var allRecords = P1P2BasedModel.GetAllRecords();


            if (recordsByChecksum != null)
            {
                foreach (var keyValuePair in recordsByChecksum)
                {
                    IncreaseValidatedElementCount(1);

                    // The group key is the checksum record itself, and its first field holds the
                    // stored checksum text.
                    var checksumAsString = keyValuePair.Key.Content.GetContentAsString(0);
                    var checksum = ConvertHexStringToInt(checksumAsString);

                    var dataOrigin = CreateDataOriginFromRecord(keyValuePair.Key, allRecords);

                    var valueKeeper = new ValidationDetails();

                    if (keyValuePair.Value != null)
                    {
                        foreach (var record in keyValuePair.Value)
                        {
                            if (record.IsChecksumElement())
                            {
                                var elementChecksum = record.PlainBytes.BuildSum();
                                totalSum += elementChecksum;
                                
                            }
                        }
                        
                    }


                    valueKeeper.AddExpectedAndCurrentValue(checksum, totalSum);
                    if (valueKeeper.HasValueMissmatch())
                    {
                        valueKeeper.AddExpectedAndCurrentValue(checksum, totalSum);
                        // firstReport is cleared after the first group whether it matched or not,
                        // so only a mismatch in the very first group is downgraded to a warning.
                        if (firstReport)
                        {
                            keyValuePair.Key.AddNote(NoteSender.Validation, MISSMATCH_MESSAGE);
                            AddValidationWarning("Current checksum does not match expected checksum. just warning, because this is the first element", valueKeeper, dataOrigin);
                        }
                        else
                        {
                            keyValuePair.Key.AddNote(NoteSender.Validation, MISSMATCH_MESSAGE);
                            AddValidationError(MISSMATCH_MESSAGE, valueKeeper, dataOrigin);
                        }


                        // Resynchronising to the stored value keeps one bad group from making
                        // every later group fail. If stored 160 but computed 150, the next group's
                        // sums are added to 160.
                        totalSum = checksum;

                        
                    }
                    else
                    {
                        AddValidationInfo(MATCH_MESSAGE, valueKeeper, dataOrigin);
                    }
                    firstReport = false;

                }
            }

           ReportProcessEnded();
        }
    }
}
