/*
 * Reads one journal file made of 0-terminated records, each opening with two classification bytes.
 * CreateIndex scans the whole file once and builds a JournalIndex. In that index, records whose
 * second classification byte is 0xFF become entries holding their byte offset, date and receipt
 * number. The 0xD0 records that follow a header hand their text to the entry added most recently.
 * Interpret takes byte ranges of the same file and walks them byte by byte, turning each record
 * into an EJAllRecord with tab-separated content fields and a classification from CodeResolver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.TSERepair;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Classification;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Classification;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.OriginInfo;
using Helper_Versioning.DataTypes.Helper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal
{
    public class EJAllFile : P1P2BasedFile
    {
       
        public EJAllFile(P1P2BasedModel pOwner, FileInfo pFile) : base(pOwner, new EjAllP1P2Resolver(), pFile)
        {
        }
        
        /// <summary>
        /// Returns null when no file is set and throws when the file is missing. Entries are added
        /// in file order, so each 0xD0 record can only attach to a header that came before it.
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

            DateTime start = DateTime.Now;
            var lRet = new JournalIndex(Owner);
            DirectoryInfo tmpDir = new DirectoryInfo(AppConfigHelper.GetTemporaryDirectoryName());
            BadSectorFiltering.CleanBadSectorsFromFile(FileInfo, tmpDir, null);

            var bytes = new ByteList(File.ReadAllBytes(FileInfo.FullName));
            
            // Splitting on 0 yields one list per record, each ending with its 0 terminator.
            var records = bytes.Split(SEPERATOR_RECORDS);
            if (records != null)
            {
                int progressMax = records.Count;
                // Holds the file offset of the current record's first byte. For example, after
                // records of 10 and 25 bytes, the third record starts at offset 35.
                long index = 0;
                for (int i = 0; i < records.Count; i++)
                {
                    var record = records[i];
                    // Records of two bytes or fewer hold no content beyond the classification, so
                    // they are skipped, though their length still advances the running offset.
                    if (record != null && record.Count > 2)
                    {
                        // Progress is counted in records, not bytes, and is only reported for
                        // records long enough to be examined.
                        ReportProgress(i, progressMax);
                        byte classification1 = record[0];
                        byte classification2 = record[1];
                        IndexEntry entry = null;

                        // This test comes first, so any record with 0xFF as its second byte is
                        // treated as a header, whatever its first byte, and never reaches the 0xD0
                        // branches.
                        if (classification2 == 0xFF)
                        {
                            entry = CreateIndexFromHeader(record);

                            if (entry != null)
                            {
                                // Stores the record's start offset so the entry can be located in
                                // the file later. A header that does not split into 4 or 5 fields
                                // gives null and is not added.
                                entry.Index = index;
                            }
                        }
                        else if (classification1 == 0xD0 && classification2 == 0x04)
                        {
                            // Each of these records carries one text value after its
                            // classification and is applied to the entry added last, so it depends
                            // on an earlier header. Records with any other classification
                            // contribute nothing to the index.
                            var content = ReadFirstContentAsString(record);
                            if (lRet != null)
                            {
                                lRet.AddModelToLastEntry(content);
                            }
                        }
                        else if (classification1 == 0xD0 && classification2 == 0x01)
                        {
                            var content = ReadFirstContentAsString(record);
                            if (lRet != null)
                            {
                                lRet.AddSerialToLastEntry(content);
                            }
                        }
                        else if (classification1 == 0xD0 && classification2 == 0x05)
                        {
                            var content = ReadFirstContentAsString(record);
                            if (lRet != null)
                            {
                                lRet.AddFirmwareToLastEntry(content);
                            }
                        }
                        else if (classification1 == 0xD0 && classification2 == 0x06)
                        {
                            var content = ReadFirstContentAsString(record);
                            if (lRet != null)
                            {
                                lRet.AddKeyboardTypeToLastEntry(content);
                            }
                        }

                        if (lRet != null)
                        {
                            if (entry != null)
                            {
                                lRet.Add(entry);
                            }
                        }
                    }
                    // The offset advances by the record length, which includes its 0
                    // terminator, for skipped records as well.
                    index = index + (record != null ? record.Count : 0);
                }
            }

            if (lRet != null)
            {
                // Runs once after the scan, when every entry has received all of the 0xD0 records
                // that followed it.
                lRet.AddCashregisterModelPrefixToSerial();
                // The measured time includes bad-sector cleanup and reading the file, because
                // start is taken before both.
                lRet.IndexDuration = DateTime.Now - start;
            }
            return lRet;
        }

        /// <summary>
        /// Interprets each range on its own and joins the results in list order. Parsing state does
        /// not carry over from one range to the next, so each range must begin at a record's first
        /// byte.
        /// </summary>
        public override P1P2BasedRecordList Interpret(List<IndexRange> pRange)
        {
            var lRet = new P1P2BasedRecordList(Owner);
            foreach (var v in pRange)
            {
                var ret = Interpret(v);
                lRet.AddRange(ret);
            }
            return lRet;
        }

        /// <summary>
        /// The range is cleaned of bad sectors in memory and then scanned with localPosition as the
        /// state: positions 0 and 1 take the classification bytes, and later bytes collect content
        /// until a 0 terminator. The range must start at a record boundary, because its first two
        /// bytes are always read as classification.
        /// </summary>
        public override P1P2BasedRecordList Interpret(IndexRange pByteRange)
        {
            if(pByteRange == null)
            {
                throw new ArgumentNullException();
            }
            if(FileInfo == null)
            {
                throw new ArgumentException("FileInfo not set");
            }
            if(FileInfo.Exists == false)
            {
                throw new ArgumentException("File not found: " + FileInfo.FullName);
            }

            var lInMemory = BadSectorFiltering.CleanBadSectorsInMemory(new ByteList(FileInfo, pByteRange.StartIndex, pByteRange.EndIndex));
            var lRet = new P1P2BasedRecordList(Owner);
            int localPosition = 0;
            String tmpDataAsString = "";
            byte lClassification1 = 0;
            byte lClassification2 = 0;
            var recordContent = new RecordContent();
            var tmpCleanedBytes = new ByteList(lInMemory);
            var tmpBytes = new ByteList();
            // An lStart of 0 means "not yet set". recordJumped stays true only for the first
            // record, which already starts at 0. After that, the first byte following each
            // finished or skipped record becomes lStart.
            long lStart = 0;
            bool recordJumped = true; //record started at 0
            for (int i = 0; i < tmpCleanedBytes.Count; i++)
            {
                if ( Owner != null && Owner.InterpreteWorker != null)
                {
                    // Reports the percentage of bytes scanned so far, with the number of records
                    // built as the status text.
                    Owner.InterpreteWorker.ReportProgress((int)(((decimal)i / (decimal)tmpCleanedBytes.Count) * 100 ), lRet.Count + " records");
                }
                if (lStart == 0 && recordJumped == false) 
                {
                    lStart = i;
                }
                byte tmpByte = tmpCleanedBytes[i];
                tmpBytes.Add(tmpByte);
                int tmpCurrentValue = tmpByte;
                String asciiValue = ByteToAsciiChar(tmpByte);

                // A 0 byte in either of the first two positions is taken as classification, not as
                // a terminator.
                if (localPosition == 0)
                {
                    lClassification1 = (byte)tmpCurrentValue; // classification first byte
                    localPosition++;
                }
                else if (localPosition == 1)
                {
                    lClassification2 = (byte)tmpCurrentValue; // classification second byte
                    localPosition++;
                }
                else if (lClassification1 == 224 && lClassification2 == 154)
                {
                    i = i + 58 - 1;
                    localPosition = 0;
                    tmpBytes = new ByteList();
                    lStart = 0;
                    recordJumped = false;
                }
                else
                {
                    // A 0 byte after the classification ends the record. The pending text becomes
                    // the last content field, even when it is empty.
                    if (tmpCurrentValue == 0)
                    {
                        localPosition = 0;

                        EJAllRecord lRecord = new EJAllRecord(lRet);
                        // PlainBytes includes the classification bytes and the terminator.
                        lRecord.PlainBytes = tmpBytes;
                        lRecord.DataOrigin = new DataOriginInfo();
                        lRecord.DataOrigin.OriginalFile = FileInfo;
                        // The range runs from the record's first byte to its terminator inclusive,
                        // shifted by the range start to give offsets in the file.
                        lRecord.DataOrigin.SetByteRange(lStart + pByteRange.StartIndex, i + pByteRange.StartIndex);

                        recordContent.Add(tmpDataAsString);
                        lRecord.Content = recordContent;
                        // The classification is resolved from the two bytes alone, with the model
                        // passed as ECRModel.Unknown.
                        lRecord.Classification = CodeResolver.Resolve(lClassification1, lClassification2, ECRModel.Unknown);

                        lRet.Add(lRecord);

                        recordContent = new RecordContent();

                        lStart = 0;
                        tmpBytes = new ByteList();


                        lClassification1 = 0;
                        lClassification2 = 0;
                        tmpDataAsString = "";
                        recordJumped = false;
                    }
                    else
                    {
                        // Example: after the classification, the bytes 'A', tab, 'B', 0 give the
                        // content fields "A" and "B". A tab closes a field and is removed from its
                        // text.
                        tmpDataAsString += asciiValue;

                        if (asciiValue == "\t")
                        {
                            recordContent.Add(tmpDataAsString.Replace("\t", ""));
                            tmpDataAsString = "";
                        }
                    }
                }
            }
            // Bytes after the last 0 terminator in the range form no record and are dropped.
            return lRet;
        }

        /// <summary>
        /// Returns the text after the two classification bytes with every NUL character removed, so
        /// the terminator does not appear in the value. An empty read gives "" and a null record
        /// gives null.
        /// </summary>
        private static String ReadFirstContentAsString(ByteList pRecord)
        {
            if(pRecord == null)
            {
                return null;
            }
            var bytes = pRecord.SubList(2);
            if (bytes != null)
            {
                var lRet = bytes.ReadAsString();
                if (string.IsNullOrEmpty(lRet) == false)
                {
                    return lRet.Replace("\0", "");
                }
            }
            return "";   
        }
        
        /// <summary>
        /// Builds an entry only when the header splits into 4 or 5 fields, reading the first three
        /// as date, time and receipt number. Text that fails to convert leaves that property unset
        /// and does not stop the index.
        /// </summary>
        private IndexEntry CreateIndexFromHeader(ByteList pRecord)
        {
             IndexEntry lRet = null;
            if(pRecord == null)
            {
                return lRet;
            }
            var contents = pRecord.Split(SEPERATOR_FIELDS);
            if (contents != null)
            {
                if (contents.Count == 4 || contents.Count == 5)
                {
                    lRet = new IndexEntry {FileInfo = FileInfo};

                    String tmpDateString = contents[0].ReadAsString();
                    string tmpTimeString = contents[1].ReadAsString();
                    if (string.IsNullOrEmpty(tmpDateString) == false)
                    {
                        // Only digits are kept, so any punctuation in the date and time text is
                        // dropped before conversion. The time text may be empty at this point and
                        // is passed on unchanged.
                        tmpTimeString = FilterDigits(tmpTimeString);
                        tmpDateString = FilterDigits(tmpDateString);
                        try
                        {
                            if (string.IsNullOrEmpty(tmpDateString) == false)
                            {
                                lRet.Date = ConvertHelper.DateString2DateTime(JournalMode.EJALL, tmpDateString, tmpTimeString);
                            }
                        }
                        catch (Exception)
                        {
                            ;
                        }
                    
                    }
                    String tmpReceiptNumber = contents[2].ReadAsString();
                    tmpReceiptNumber = FilterDigits(tmpReceiptNumber);
                    if (string.IsNullOrEmpty(tmpReceiptNumber) == false)
                    {
                        try
                        {
                            // Digit-only text can still overflow an int, for example 2147483648.
                            // The catch then leaves ReceiptNumber at its default.
                            lRet.ReceiptNumber = int.Parse(tmpReceiptNumber);
                        }
                        catch (Exception)
                        {
                            ;
                        }
                       
                    }
                }
            }
         
            return lRet;
        }

        /// <summary>
        /// Keeps only the characters char.IsDigit accepts, in their original order: "a1-2b3" gives
        /// "123". Null or empty input gives "".
        /// </summary>
        private static String FilterDigits(String pString)
        {
            String lRet = "";
            if (string.IsNullOrEmpty(pString))
            {
                return lRet;
            }
            foreach (var v in pString)
            {
                if (char.IsDigit(v))
                {
                    lRet += v.ToString();
                }
            }

            return lRet;
        }
    }
}
