/*
 * Checks that each record knows where its bytes came from, namely an original file and a byte
 * range within it. For records that do, it checks the range against the previous record of the
 * same file for gaps and overlaps, and checks that the range length equals the record's plain byte
 * count. It then compares the record's bytes with the file's bytes at that range. The compared
 * file is cached in CurrentFile and CurrentFileContent and is only read again when the origin file
 * changes, so consecutive records from one file read it once.
 */
using System.IO;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class DataOriginTest : AP1P2BasedModelTest
    {

        public DataOriginTest(P1P2BasedModel pModel) : base(pModel, "DataOrigin-test", "Checks if its defined, where the data is coming from")
        {

        }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;
            P1P2BasedRecordList records = P1P2BasedModel.RecordList;
            if (records == null) return;

            InitMainProcess("Checking if all dataOrigins are known", records.Count);

            P1P2BasedRecordList recordList = P1P2BasedModel.RecordList;
            // Records are visited in list order, because the seamless check pairs each record with
            // the one directly before it.
            for (int i = 0; i < P1P2BasedModel.RecordList.Count; i++) {
                P1P2BasedRecord currentRecord = recordList[i];
                P1P2BasedRecord lastRecord = null;

                if (i > 0)
                {
                    lastRecord = recordList[i - 1];
                }

                IncreaseValidatedElementCount(1);

                if (currentRecord != null)
                {
                    DataOriginInfo origin = GetDataOrigin(currentRecord, recordList);
                    // The checks are ordered so that each later branch can rely on OriginalFile
                    // and ByteRange being set. Only a record passing all three gets the range and
                    // content checks.
                    if (currentRecord.DataOrigin == null)
                    {
                        AddValidationError("DataOrigin not known", origin, currentRecord);
                    }

                    else if (currentRecord.DataOrigin.OriginalFile == null)
                    {
                        AddValidationError("OriginalFile is not defined", origin, currentRecord);
                    }
                    else if (currentRecord.DataOrigin.ByteRange == null)
                    {
                        AddValidationError("Byterange of file is not defined", origin, currentRecord);
                    }
                    else
                    {

                        AddValidationInfo("DataOrigin is known",  origin);
                        

                        // The seamless check runs only against a predecessor in the same file, so the
                        // first record of every file never gets it.
                        if (lastRecord != null && lastRecord.DataOrigin != null && lastRecord.DataOrigin.ByteRange != null && lastRecord.DataOrigin.OriginalFileAsString == currentRecord.DataOrigin.OriginalFileAsString)
                        {
                            ByteRangeAreSeamlessAndNotOverlapping(currentRecord, lastRecord, origin);
                        }

                        // Runs for every record with a full origin, including the first record of
                        // each file.
                        ByteRangeMatchesByteCount(currentRecord, origin);

                        ContentMatchesFileContent(currentRecord, origin);
                    }
                }
            }

            ReportProcessEnded();

        }

        /// <summary>
        /// These two properties form the file cache shared across records.
        /// ContentMatchesFileContent reads through it, and SetFileContent replaces both together.
        /// </summary>
        public FileInfo CurrentFile { get; set; }
        public ByteList CurrentFileContent { get; set; }

        private void SetFileContent(FileInfo originalFile)
        {
            CurrentFile = originalFile;
            // The whole file is read into memory at once.
            byte[] bytesOfFile = File.ReadAllBytes(originalFile.FullName);
            CurrentFileContent = new ByteList(bytesOfFile);
        }

        /// <summary>
        /// Files are compared by full path, and a change between null and non-null also counts as a
        /// change.
        /// </summary>
        private bool FileChanges(FileInfo file)
        {
            if (CurrentFile == null && file != null) return true;
            if (CurrentFile != null && file == null) return true;
            return CurrentFile.FullName != file.FullName;
        }


        private void ContentMatchesFileContent(P1P2BasedRecord currentRecord, DataOriginInfo origin)
        {
            if (FileChanges(origin.OriginalFile))
            {
                SetFileContent(origin.OriginalFile);
            }

            // Start is cast to int, so the file offset must fit in an int.
            int start = (int)currentRecord.DataOrigin.ByteRange.Start;
            for (int i = 0; i < currentRecord.PlainBytes.Count; i++)
            {

                byte byteOfElement = currentRecord.PlainBytes[i];
                // A range beyond the end of the loaded file is reported as a mismatch.
                if (start + i >= CurrentFileContent.Count)
                {
                    AddValidationError("Content of original file does not match reference", origin, currentRecord);
                    break;
                }
                byte byteFromFile = CurrentFileContent[start + i];
                // A separate detail and result is produced for each byte, so a record of n bytes
                // yields n info or error entries.
                ValidationDetails detail = new ValidationDetails();
                detail.AddExpectedAndCurrentValue(byteOfElement,byteFromFile);

                if (detail.HasValueMissmatch())
                {
                    AddValidationError("Content of original file does not match reference", detail, origin);
                }
                else
                {
                    AddValidationInfo("contents of original file match reference", detail, origin);
                }

         
            }
        }

        private void ByteRangeAreSeamlessAndNotOverlapping(
            P1P2BasedRecord pCurrentRecord,
            P1P2BasedRecord pLastRecord,
            DataOriginInfo pOrigin)
        {
            ValidationDetails details = new ValidationDetails();
            // Ranges are inclusive: a previous record ending at 99 expects the current one to
            // start at 100.
            details.AddExpectedAndCurrentValue(
                pLastRecord.DataOrigin.ByteRange.End + 1, 
                pCurrentRecord.DataOrigin.ByteRange.Start);

            if (details.HasValueMissmatch() == false) {
                AddValidationInfo("byte range is seamless", details,pOrigin);
                return;
            }

            // If the mismatch is not a ValueMissmatch, the check ends without reporting anything.
            ValueMissmatch valueMissmatch = details.Missmatch as ValueMissmatch;

            if (valueMissmatch == null) return;


            // A positive Difference is reported as a gap, and any other difference as an overlap.
            if (valueMissmatch.Difference > 0)
            {
                AddValidationError("byte-range-gap found", details, pOrigin);
                pCurrentRecord.AddNote(NoteSender.Validation, "byte-range-gap found");

            }
            else
            {
                pCurrentRecord.AddNote(NoteSender.Validation, "byte-range is overlapping");
                AddValidationError("byte-range is overlapping",details,pOrigin);

            }
        }

        private void ByteRangeMatchesByteCount(P1P2BasedRecord currentRecord, DataOriginInfo origin)
        {
            ValidationDetails details = new ValidationDetails();
            // The range length is computed inclusively: Start 10 and End 19 give 10, which must
            // equal the number of plain bytes.
            details.AddExpectedAndCurrentValue(
                currentRecord.PlainBytes.Count, 
                currentRecord.DataOrigin.ByteRange.End - currentRecord.DataOrigin.ByteRange.Start + 1);

            if (details.HasValueMissmatch())
            {
                AddValidationError("byte-range does not match plainByteCount",  details, origin);
            }
            else
            {
                AddValidationInfo("byte range matches plainByteCount",  details, origin);
            }
        }
    }
}
