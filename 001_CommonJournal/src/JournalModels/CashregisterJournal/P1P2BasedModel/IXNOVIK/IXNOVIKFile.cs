/*
 * Turns a byte journal file in the IXNOVIK format into classified records and into a journal
 * index. Interpret walks the bytes of one index range. It reads the first two bytes of each record
 * as its p1/p2 code and splits the remaining bytes into tab-separated fields up to a zero byte. It
 * classifies each record through CodeResolver, carrying forward the last ECR model seen.
 * CreateIndex reads the whole file, opens an index entry at each header record whose p2 is 0x99,
 * and attaches model, serial, firmware and keyboard values from later records to the newest entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.TSERepair;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Classification;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK
{
    public class IXNOVIKFile : P1P2BasedFile
    {
        public IXNOVIKFile(P1P2BasedModel pOwner, FileInfo pFile)
            : base(pOwner, new EXREDP1P2Resolver(), pFile)
        {
        }

        /// <summary>
        /// Parses one byte range as a state machine. wordCounter 0 and 1 take p1 and p2, any later
        /// byte either ends the record (0x00) or extends the current field. For bytes 0x41 0x42 'A'
        /// '\t' 'B' 0x00 at offset 0, this yields p1 0x41, p2 0x42, fields "A" and "B", and a
        /// ByteRange of (0, 5).
        /// </summary>
        public override P1P2BasedRecordList Interpret(IndexRange pRange)
        {
            if (pRange == null)
            {
                throw new ArgumentNullException(nameof(pRange));
            }

            // Records are added here in file order, and each IXNOVIKRecord is built with this list
            // as its parent.
            var outputList = new P1P2BasedRecordList(Owner);

            try
            {
                // Only the bytes between StartIndex and EndIndex are loaded, so startIndex and
                // index below count from the start of the range.
                var fileContent = new ByteList(FileInfo, pRange.StartIndex, pRange.EndIndex);
                // State carried across loop iterations: the field being built, the two code bytes,
                // the fields collected so far, the raw bytes of the open record and the last ECR
                // model.
                int wordCounter = 0;
                string word = "";
                byte p1 = 0;
                byte p2 = 0;
                RecordContent recordContent = new RecordContent();
                int startIndex = -1;
                ByteList byteList = new ByteList();
                var lastModel = ECRModel.Unknown;

                for (int index = 0; index < fileContent.Count; index++)
                {
                    // Progress is a whole percent of bytes visited; index 50 of 200 gives 25.
                    int progress = (int)(((decimal)index / fileContent.Count) * 100);
                    if (Owner != null && Owner.InterpreteWorker != null)
                    {
                        Owner.InterpreteWorker.ReportProgress(progress, "Interpreting " + FileInfo.Name);
                    }

                    // A start index of -1 means no record is open, so the current byte begins a new
                    // one. A record that really starts at index 0 keeps 0, because startIndex is
                    // set to index.
                    if (startIndex == -1)
                    {
                        startIndex = index;
                    }

                    var plainByte = fileContent[index];
                    // Every byte, including p1, p2, tabs and the closing zero, goes into
                    // PlainBytes of the record.
                    byteList.Add(plainByte);

                    string bytechar = ByteToAsciiChar(plainByte);

                    // A zero byte in the first two positions is taken as p1 or p2 and does not end
                    // the record.
                    if (wordCounter == 0) //first byte to Identify content
                    {
                        p1 = plainByte;
                        wordCounter++;
                    }
                    else if (wordCounter == 1) //Second byte to Identify content
                    {
                        p2 = plainByte;
                        wordCounter++;
                    }
                    else if (plainByte == 0x00)
                    {
                        // A zero byte after the two code bytes closes the record and resets every
                        // piece of per-record state below.
                        wordCounter = 0;

                        //save Record          
                        var recordParser = new IXNOVIKRecord(outputList);

                        // The text after the last tab is added as the final field even when it is
                        // empty, so "A\t" followed by 0x00 gives the fields "A" and "".
                        recordContent.Add(word);
                        recordParser.Content = recordContent;

                        // The model passed here is the one from the most recent ECR model record
                        // before this one, or Unknown if none has appeared yet.
                        recordParser.Classification = CodeResolver.Resolve(p1, p2, lastModel);

                        // Both ends are inclusive offsets within the range, and the end is the
                        // zero byte itself.
                        var range = new ByteRange(startIndex, index);

                        recordParser.DataOrigin = new DataOriginInfo()
                        {
                            OriginalFile = FileInfo,
                            ByteRange = range,
                        };
                        recordParser.PlainBytes = byteList;

                        // A fresh list is needed because the previous list now belongs to the
                        // saved record.
                        byteList = new ByteList();

                        startIndex = -1;

                        // An ECR model record changes how all following records are classified.
                        // Enum.Parse throws on a name that is not an ECRModel member; the catch
                        // below passes this on to the caller, which logs it and skips the range.
                        if ((recordParser.Classification != null) && (recordParser.Classification.ContentType == Enum.P2ContentType.ECRModel))
                        {
                            var content = recordParser.Content.GetContentAsString(1);

                            if (!string.IsNullOrEmpty(content))
                            {
                                lastModel = (ECRModel)System.Enum.Parse(typeof(ECRModel), content);
                            }
                        }


                        outputList.Add(recordParser);

                        // The counters and buffers are reset only after the record has been added,
                        // so the saved record keeps its own content object.
                        recordContent = new RecordContent();
                        p1 = 0x00;
                        p2 = 0x00;

                        word = ""; //word reset
                    }
                    else
                    {
                        // The tab is first appended and then removed from the stored field, so a
                        // field never contains a tab.
                        word = word + bytechar;
                        if (bytechar == "\t")
                        {
                            recordContent.Add(word.Replace("\t", ""));
                            word = "";
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                throw;
            }


            // Bytes after the last zero byte of the range form no record and are not returned.
            return outputList;
        }

        /// <summary>
        /// Only the single-range overload parses; callers with several ranges must call it once per
        /// range.
        /// </summary>
        public override P1P2BasedRecordList Interpret(List<IndexRange> pRange)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns null when no file is set and throws when the file is missing. Otherwise it
        /// builds one entry per header record and records how long indexing took.
        /// </summary>
        public override JournalIndex CreateIndex()
        {
            if (FileInfo == null)
            {
                return null;
            }

            if (!FileInfo.Exists)
            {
                throw new Exception("File not found");
            }

            var startOfIndex = DateTime.Now;

            var journalIndex = new JournalIndex(Owner);

            // The whole file is read into memory at once, independent of any range.
            var content = new ByteList(File.ReadAllBytes(FileInfo.FullName));

            // Each part is one record, with p1 and p2 as its first two bytes.
            var byteList = content.Split(SEPERATOR_RECORDS);

            if (byteList != null)
            {
                long index = 0;
                for (var i = 0; i < byteList.Count; i++)
                {
                    var record = byteList[i];
                    if (record != null)
                    {
                        // A record of two bytes or fewer has no payload. Only its length is added
                        // to the running offset.
                        if (record.Count <= 2)
                        {
                            index = index + record.Count;
                            continue;
                        }

                        ReportProgress(i, byteList.Count);


                        // p1 and p2 choose the branch. 0x99 in p2 marks a header regardless of p1;
                        // the 0xF2 pairs carry values for the last entry.
                        var p1 = record[0];
                        var p2 = record[1];

                        IndexEntry entry = null;
                        //begin znummer
                        if (p2 == 0x99)
                        {
                            // entry.Index is set to the offset summed from the lengths of all
                            // earlier parts, so it points at this header.
                            entry = CreateIndexFromHeader(record);
                            if (entry != null)
                            {
                                entry.Index = index;
                            }

                        }

                        //model
                        else if (p1 == 0xF2 && p2 == 0x02)
                        {
                            // Only records with exactly two fields are used; the second field
                            // holds the value, and embedded zero bytes are removed from it.
                            var content1 = record.Split(SEPERATOR_FIELDS); //(byte)'\t'

                            if (content1 != null && content1.Count == 2)
                            {
                                var modelListByte = content1[1];
                                if (modelListByte != null)
                                {
                                    var model = modelListByte.ReadAsString();

                                    if (!string.IsNullOrEmpty(model))
                                    {
                                        model = model.Replace("\0", "");

                                        // These Add…ToLastEntry calls attach the value to
                                        // whichever entry was added last, so they rely on a header
                                        // record having come earlier in the file.
                                        journalIndex.AddModelToLastEntry(model);
                                    }
                                }

                            }
                        }

                        //serial
                        else if (p1 == 0xF2 && p2 == 0x01)
                        {
                            var content1 = record.Split(SEPERATOR_FIELDS); //(byte)'\t'

                            if (content1 != null && content1.Count == 2)
                            {
                                var serialListByte = content1[1];
                                if (serialListByte != null)
                                {
                                    var serial = serialListByte.ReadAsString();

                                    if (!string.IsNullOrEmpty(serial))
                                    {
                                        serial = serial.Replace("\0", "");
                                        journalIndex.AddSerialToLastEntry(serial);
                                    }
                                }

                            }
                        }

                        //fw
                        else if (p1 == 0xF2 && p2 == 0x03)
                        {
                            var firmwareContent = record.Split(SEPERATOR_FIELDS); //(byte)'\t'

                            if (firmwareContent != null && firmwareContent.Count == 2)
                            {
                                var firmware = firmwareContent[1];
                                if (firmware != null)
                                {
                                    var firmwareVersion = firmware.ReadAsString();

                                    if (!string.IsNullOrEmpty(firmwareVersion))
                                    {
                                        firmwareVersion = firmwareVersion.Replace("\0", "");
                                        journalIndex.AddFirmwareToLastEntry(firmwareVersion);
                                    }

                                }
                            }

                        }

                        //keyboard
                        else if (p1 == 0xF2 && p2 == 0x04)
                        {
                            var keyboardContent = record.Split(SEPERATOR_FIELDS); //(byte)'\t'

                            if (keyboardContent != null && keyboardContent.Count == 2)
                            {
                                var keyboard = keyboardContent[1];
                                if (keyboard != null)
                                {
                                    var keyboardVersion = keyboard.ReadAsString();

                                    if (!string.IsNullOrEmpty(keyboardVersion))
                                    {
                                        keyboardVersion = keyboardVersion.Replace("\0", "");
                                        journalIndex.AddKeyboardTypeToLastEntry(keyboardVersion);
                                    }
                                }

                            }
                        }

                        // A header that could not be parsed into an entry is skipped, but its
                        // length still moves the offset on.
                        if (entry != null)
                        {
                            journalIndex.Add(entry);
                        }

                        index = index + record.Count;
                    }
                }
            }

            // Runs once after every entry holds its model and serial, because it combines the two.
            journalIndex.AddCashregisterModelPrefixToSerial();

            journalIndex.IndexDuration = DateTime.Now - startOfIndex;


            return journalIndex;
        }

        private static string ReadFirstContentAsString(ByteList pRecord)
        {
            if (pRecord == null)
            {
                return null;
            }

            var firmWareString = pRecord.SubList(2);

            if (firmWareString != null)
            {
                var firmware = firmWareString.ReadAsString();
                if (!string.IsNullOrEmpty(firmware))
                {
                    return firmware.Replace("\0", "");
                }
            }

            return "";
        }

        /// <summary>
        /// Returns null unless the record splits into exactly six fields. Field 2 is the date,
        /// field 3 the document number and field 5 the time; a field that fails to parse leaves its
        /// property unset instead of dropping the entry.
        /// </summary>
        private IndexEntry CreateIndexFromHeader(ByteList pRecord)
        {
            IndexEntry entry = null;


            if (pRecord == null)
            {
                return entry;
            }

            var header = pRecord.Split(SEPERATOR_FIELDS); //(byte)'\t'

            if (header != null && header.Count == 6)
            {
                entry = new IndexEntry()
                {
                    FileInfo = FileInfo
                };

                var savedate = header[2].ReadAsString();

                // The mode is chosen from the raw date, before FilterDigits removes the dots it
                // looks for.
                var journalMode = GetJournalModeByDateFormat(savedate);

                var saveTime = header[5].ReadAsString();

                if (!string.IsNullOrEmpty(savedate))
                {
                    // The time is filtered and used only when a date is present; with an empty
                    // date, Date stays at its default.
                    saveTime = FilterDigits(saveTime);
                    savedate = FilterDigits(savedate);

                    try
                    {
                        // Any conversion error is caught and ignored, so an unreadable date leaves
                        // entry.Date unset.
                        entry.Date = ConvertHelper.DateString2DateTime(journalMode, savedate, saveTime);
                    }
                    catch (System.Exception)
                    {

                    }
                }

                var documentNumber = header[3].ReadAsString();
                if (!string.IsNullOrEmpty(documentNumber))
                {
                    // Filtering turns "Nr. 0042" into "0042", which parses to 42.
                    documentNumber = FilterDigits(documentNumber);
                    try
                    {
                        if (!string.IsNullOrEmpty(documentNumber))
                        {
                            // A digit string too long for int makes Parse throw; the catch leaves
                            // ReceiptNumber unset.
                            entry.ReceiptNumber = int.Parse(documentNumber);
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                }

            }

            return entry;
        }

        /// <summary>
        /// A date like dd.mm.xxxxx, whose third part has five characters, selects IXNOVIK mode. Any
        /// other date selects EJALL.
        /// </summary>
        private static JournalMode GetJournalModeByDateFormat(string pDate)
        {
            if (!string.IsNullOrEmpty(pDate))
            {
                var splitDate = pDate.Split('.');
                // For example, "05.11.20231" has a third part of five characters and gives
                // IXNOVIK, while "05.11.2023" gives EJALL.
                if (splitDate.Length == 3)
                {
                    if (splitDate[2].Length == 5)
                    {
                        return JournalMode.IXNOVIK;
                    }
                }
            }

            return JournalMode.EJALL;
        }

        /// <summary>
        /// Keeps only the characters for which char.IsDigit is true, which covers Unicode decimal
        /// digits as well as 0–9. Null or empty input gives an empty string.
        /// </summary>
        private static string FilterDigits(string pString)
        {
            string digitsOnly = "";

            if (string.IsNullOrEmpty(pString))
            {
                return digitsOnly;
            }

            foreach (var c in pString)
            {
                if (char.IsDigit(c))
                {
                    digitsOnly = digitsOnly + c;
                }
            }

            return digitsOnly;
        }
    }
}
