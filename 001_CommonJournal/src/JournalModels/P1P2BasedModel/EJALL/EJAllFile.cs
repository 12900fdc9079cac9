/*
 * Reads an EJALL journal file in two passes. CreateIndexes runs once, through SetMetadata from the
 * constructor. It scans the whole file for 0xFF markers and maps each marker offset to the receipt
 * number and date found in the tab-separated text after it, also reporting both to the owner's
 * journal metadata. Interprete with a DateFilterDTO uses the date map to choose a byte range.
 * Interprete with two indices splits that range into records, each ended by 0x00 and classified
 * from its first two bytes by the resolver handed to the base class. The resulting list runs
 * through EjAllFixing and is kept in RecordsList.
 */
using System;
using System.IO;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL.Classification;
using Common_Journal.JournalModels.P1P2BasedModel.EJALL.Fixes;
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Element;
using System.Text.RegularExpressions;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL
{
    public class EJAllFile : P1P2BasedFile
    {
        /// <summary>
        /// FileInfo must be assigned before SetMetadata, because SetMetadata calls CreateIndexes,
        /// which reads FileInfo.FullName.
        /// </summary>
        public EJAllFile(P1P2BasedModel pOwner, FileInfo pFile) : base(pOwner, new EjAllP1P2Resolver())
        {
            FileInfo = pFile;
            SetMetadata();
        }

        /// <summary>
        /// Builds the offset-to-date and offset-to-receipt-number maps from the whole file.
        /// SetMetadata derives the start and end metadata from them, and Interprete(DateFilterDTO)
        /// uses the date map to pick a byte range.
        /// </summary>
        protected override void CreateIndexes()
        {
            IndexDateMapping        = new Dictionary<int, DateTime>();
            IndexReceiptNumberMapping = new Dictionary<int, long>();
            var tPath= FileInfo.FullName;
            if (string.IsNullOrEmpty(tPath))
            {
                throw new ArgumentNullException("pPath");
            }
            // A fresh FileInfo is created so that Exists reflects the file's current state rather
            // than a value cached by the earlier instance.
            FileInfo = new FileInfo(tPath);

            if (!FileInfo.Exists)
            {
                throw new ArgumentException("File not found: " + tPath);
            }

            var tTempByteArray = File.ReadAllBytes(tPath);
            var tByteList      = new ByteList(tTempByteArray);

            //Here the proper index members can be read and set as well.
            for (var tI = 0; tI < tByteList.Count; tI++)
            {
                var tChar = tByteList[tI];
                switch (tChar)
                {
                    // Only 0xFF bytes start a header, and every other byte is passed over. The
                    // text read from this offset is split on tabs: token 0 carries the date and
                    // token 2 the receipt number, the same fields EJAllRecord reads.
                    case 0xFF:
                        var tMsg        = tByteList.ReadAsString(tI, 32);
                        var tTokens     = tMsg.Split('\t');
                        //Receipt number stuff.
                        if (tTokens.Length > 3)
                        {
                            // A receipt number of 0 means not found, and such a marker is not
                            // recorded. It stays 0 when the token contains letters or when parsing
                            // fails or overflows long. IsFullyNumberic returns true for an empty
                            // token; long.Parse then throws and the catch keeps 0.
                            long tReceiptNumber = 0;
                            var  tS             = tTokens[2];
                            try
                            {
                                if (IsFullyNumberic(tS))
                                {
                                    tReceiptNumber = long.Parse(tS);
                                }
                            }
                            catch (Exception)
                            {
                                //Ignored.
                            }
                            if (tReceiptNumber != 0)
                            {
                                if (!IndexReceiptNumberMapping.ContainsKey(tI))
                                {
                                    IndexReceiptNumberMapping.Add(tI, tReceiptNumber);
                                }
                                Owner.JournalMetadata.AddReceiptNumber(tReceiptNumber);
                            }
                        }

                        //Date stuff.
                        var tDigits = Regex.Match(tTokens[0], @"\d+").Value;
                        if (tDigits.Length == 8)
                        {
                            try
                            {
                                var tYearStr = tDigits.Substring(0, 4);
                                if (string.IsNullOrEmpty(tYearStr))
                                {
                                    tYearStr = "2000";
                                }
                                var tMonthStr = tDigits.Substring(4, 2);
                                if (string.IsNullOrEmpty(tMonthStr))
                                {
                                    tMonthStr = "1";
                                }
                                var tDayStr = tDigits.Substring(6, 2);
                                if (string.IsNullOrEmpty(tDayStr))
                                {
                                    tDayStr = "1";
                                }

                                // A zero year, month or day becomes 2000, 1 or 1, so "00000000"
                                // yields 1 Jan 2000. Other out-of-range values, such as month 13,
                                // make the DateTime constructor throw, and that marker gets no
                                // date.
                                var tYear  = int.Parse(tYearStr);
                                if (tYear == 0)
                                {
                                    tYear = 2000;
                                }
                                var tMonth = int.Parse(tMonthStr);
                                if (tMonth == 0)
                                {
                                    tMonth = 1;
                                }
                                var tDay  = int.Parse(tDayStr);
                                if (tDay == 0)
                                {
                                    tDay = 1;
                                }

                                var tDate = new DateTime(tYear, tMonth, tDay);
                                // Only the first marker offset seen for each distinct date is
                                // stored. The map therefore holds one offset per calendar day, the
                                // earliest in the file, and the owner is told each date once.
                                if (!IndexDateMapping.ContainsKey(tI) && !IndexDateMapping.ContainsValue(tDate))
                                {
                                    IndexDateMapping.Add(tI, tDate);
                                    Owner.JournalMetadata.AddReceiptDate(tDate);
                                }
                            }
                            catch (Exception)
                            {
                                //Ignored - couldn't extrect date ;)
                            }
                        }
                        break;
                }
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// Returns false only if some character is a letter. Digits, punctuation, spaces, an empty
        /// string and null all count as numeric, so the caller still depends on long.Parse and its
        /// catch.
        /// </summary>
        private static bool IsFullyNumberic(string pNumberAsString)
        {
            if (!string.IsNullOrEmpty(pNumberAsString))
            {
                foreach (var tChar in pNumberAsString)
                {
                    if (char.IsLetter(tChar))
                    {
                        return false;
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// Splits the bytes between the two offsets into records. The first two bytes of each
        /// record are its code pair and are not added to the text. The following bytes are decoded
        /// one at a time with ByteToAsciiChar and cut into fields at each tab, and a 0x00 byte ends
        /// the record. For example, bytes A, B, then "20240115\t0930\t42", then 0x00 give a record
        /// classified from (A, B) with fields "20240115", "0930" and "42".
        /// </summary>
        public override P1P2BasedRecordList Interprete(int pStartIndex, int pEndIndex)
        {
            if (FileInfo == null)
            {
                throw new ArgumentException("FileInfo not set");
            }
            if (!FileInfo.Exists)
            {
                throw new ArgumentException("File not found: " + FileInfo.FullName);
            }
            var tByteListTemp = new ByteList(FileInfo, pStartIndex, pEndIndex);
            // Progress is reported both to this file and to the owner, one step per byte.
            InitMainProcess("Interreting EJ", tByteListTemp.Count());
            var tRecordList = new P1P2BasedRecordList();
            var tState = 0;
            var tWork  = "";

            //For this implementation of an iterator pattern we need some persistent data, hence the variables below.
            byte tLastChar = 0x00;
            byte tTh2LastChar = 0x00;
            var tCurrentRecordContent = new RecordContent();

            //Use new File structure:
            var tByteArray = tByteListTemp.ToList();

            Owner.InitMainProcess("Reading EJALL-file", tByteArray.Count);
            var tCurrentByteList = new ByteList();
            // The value 0 doubles as unset, so the next byte's index becomes the record start.
            // Positions are indices into tByteArray, not file offsets.
            var tStartPosOfRecord = (long)0;
            for (var tI = 0; tI < tByteArray.Count; tI++)
            {
                ReportMainProgress(1);
                Owner.ReportMainProgress(1);
                if (tStartPosOfRecord == 0)
                {
                    tStartPosOfRecord = tI;
                }
                var tCurrentByteValue = tByteArray[tI];
                tCurrentByteList.Add(tCurrentByteValue);
                var tOriginalByteX = tCurrentByteValue;
                var tChar = ByteToAsciiChar(tCurrentByteValue);
                
                switch (tState)
                {
                    // States 0 and 1 keep the record's first two bytes as its code pair. Those
                    // bytes go into tCurrentByteList but are never decoded into tWork.
                    case 0:
                        tLastChar = tOriginalByteX;
                        tState++;
                        continue;
                    case 1:
                        tTh2LastChar = tOriginalByteX;
                        tState++;
                        continue;
                    default:
                        //special handling if subject is "80 503"
                        if (tLastChar == 0xE0 && tTh2LastChar == 0x9A)
                        {
                            tI  += 57;
                            tState = 0;
                            tCurrentByteList = new ByteList();
                            tStartPosOfRecord = 0;
                            break;
                        }
                        // The text remaining in tWork becomes the last field, even when it is
                        // empty.
                        if (tOriginalByteX == 0x00)
                        {
                            //End of entry reached.
                            tState = 0;
                            var tRecord = new EJAllRecord()
                            {
                                PlainBytes = tCurrentByteList,
                                DataOrigin = new DataOriginInfo()
                                {
                                    OriginalFile = FileInfo
                                }
                            };
                            // The range runs from the first code byte to the terminating 0x00,
                            // both given as indices into tByteArray.
                            tRecord.DataOrigin.SetByteRange(tStartPosOfRecord, tI);
                            tCurrentRecordContent.Add(tWork);
                            tRecord.Content = tCurrentRecordContent;
                            tRecord.Classification = CodeResolver.Resolve(tLastChar, tTh2LastChar);
                            tRecordList.Add(tRecord);
                            // All per-record state is reset so that the next byte starts a new
                            // code pair.
                            tCurrentRecordContent = new RecordContent();
                            tStartPosOfRecord = 0;
                            tCurrentByteList = new ByteList();
                            tLastChar = 0x00;
                            tTh2LastChar = 0x00;
                            tWork     = "";
                        }
                        else
                        {
                            //Otherwise work on the chain and append the next byte to the chain.
                            tWork += tChar;
                            // The separator is appended to tWork first and is stripped when the
                            // field is stored.
                            if (tChar == SeperatorFields)
                            {
                                //A field is done when a seperator is found.
                                tCurrentRecordContent.Add(tWork.Replace(SeperatorFields, ""));
                                tWork = "";
                            }
                        }
                        break;
                }
            }
            //Finish the Records by Fixing rows.
            EjAllFixing.DoEjAllFixes(tRecordList);
            ReportProcessEnded();

            RecordsList = tRecordList;
            Owner.ReportProcessEnded();
            return RecordsList;
        }

        /// <summary>
        /// Chooses the byte range to interpret. Without a filter, or with fewer than two indexed
        /// dates, the whole file from 0 to its length is read. With a filter, the range runs from
        /// the first indexed offset whose date matches to the offset returned by GetEndIndexByDate.
        /// If no date matches, both values are 0 and the result is an empty list, the same as for
        /// an empty file.
        /// </summary>
        public override P1P2BasedRecordList Interprete(DateFilterDTO pFilter=null)
        {
            // Returns null, not an empty list, when no file is set.
            if (FileInfo == null)
            {
                return null;
            }
            var tPath = FileInfo.FullName;
            FileInfo = new FileInfo(tPath);
            if (!FileInfo.Exists)
            {
                throw new ArgumentException("File not found: " + tPath);
            }

            RecordsList           = new P1P2BasedRecordList();
            var tStartIndexMasster = 0;
            var tEndIndexMasster   = (int)FileInfo.Length;
            //Filter by time!
            if (pFilter != null && IndexDateMapping.Count > 1)
            {
                tStartIndexMasster = GetStartIndexByDate(pFilter.DateFrom, pFilter.DateTo);
                tEndIndexMasster   = GetEndIndexByDate(pFilter.DateFrom, pFilter.DateTo);
            }

            if (tStartIndexMasster != 0 || tEndIndexMasster != 0)
            {
                RecordsList = Interprete(tStartIndexMasster, tEndIndexMasster);
            }

            ReportProcessEnded();
            return RecordsList;
        }
    }
}
