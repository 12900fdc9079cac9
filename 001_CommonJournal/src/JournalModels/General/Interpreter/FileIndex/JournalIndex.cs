/*
 * Records positions in journal files, each with a date and a receipt number, signature counter or
 * transaction ID plus optional producer info, and answers questions about them. Entries are
 * appended while files are read; the ToLastEntry setters then fill register details on the entry
 * added last, so they must follow the Add call they belong to. From the collected entries it
 * derives metadata such as time span, data producers and number ranges chosen by the owner's model
 * type. It also turns an interpretation filter into position ranges of one file, carried by
 * IndexRange and IndexRanges.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.JournalModels.General.Interpreter.FileIndex
{
    public class JournalIndex : List<IndexEntry>
    {
        /// <summary>
        /// Owner decides which number ranges CreateMetadata builds and is passed on to the
        /// sub-indexes made by FilterByFile.
        /// </summary>
        private AJournalDataModel Owner { get; set; }
        public TimeSpan IndexDuration { get; set; }

        public JournalIndex(AJournalDataModel pOwner)
        {
            Owner = pOwner;
        }

        /// <summary>
        /// Receipt and signature counter entries carry the FileInfo; transaction entries are added
        /// without one, so file-based lookups that read FileInfo need receipt or signature counter entries.
        /// </summary>
        public void AddReceiptNumber(FileInfo pFile, int pIndex, DateTime pDate, long pReceiptNumber, ADataProducerInfo pInfo)
        {

            // Producer info other than TSEInfo or RegisterInfo, or null, is not stored on the
            // entry.
            var toAdd = new IndexEntry { Index = pIndex, Date = pDate, ReceiptNumber = pReceiptNumber, FileInfo = pFile};
            if (pInfo is TSEInfo)
            {
                toAdd.TSEInfo = pInfo as TSEInfo;
            }
            else if (pInfo is RegisterInfo)
            {
                toAdd.RegisterInfo = pInfo as RegisterInfo;
            }
            Add(toAdd);
        }

        public void AddSignatureCounter(FileInfo pFile, int pIndex, DateTime pDate, long pSignatureCounter)
        {

            var toAdd = new IndexEntry { Index = pIndex, Date = pDate, SignatureCounter = pSignatureCounter, FileInfo = pFile };
            Add(toAdd);
        }

        /// <summary>
        /// Appends the other index's entries in their order; a null index is ignored.
        /// </summary>
        public void AddOther(JournalIndex pOther)
        {
            if (pOther != null)
            {
                AddRange(pOther);
            }
        }

        /// <summary>
        /// Sets the model and the manufacturer derived from it on the last entry's register info;
        /// with an empty index nothing happens.
        /// </summary>
        public void AddModelToLastEntry(string pModel)
        {
            var info = GetRegisterInfoFromLastEntry();
            if (info == null)
            {
                return;
            }
            info.CashregisterModel = pModel;
            info.Manufacturer = CreateManufacturerFromModel(pModel);
        }

        /// <summary>
        /// Substring tests choose a Manufacturer value: "ER" or "NR" is tested before "ECR", so a
        /// model containing both gets the first result; null, empty or unmatched models give
        /// Unknown.
        /// </summary>
        private string CreateManufacturerFromModel(string pModel)
        {
            if (!string.IsNullOrEmpty(pModel))
            {
                if (pModel.Contains("ER") || pModel.Contains("NR"))
                {
                    return Manufacturer.Sam4s.ToString();
                }
                if (pModel.Contains("ECR"))
                {
                    return Manufacturer.Sampos.ToString();
                }
            }
            return Manufacturer.Unknown.ToString();
        }

        public void AddSerialToLastEntry(string pSerial)
        {
            var info = GetRegisterInfoFromLastEntry();
            if (info == null)
            {
                return;
            }
            info.Serial = pSerial;
        }

        public void AddFirmwareToLastEntry(string pFirmware)
        {
            var info = GetRegisterInfoFromLastEntry();
            if (info == null)
            {
                return;
            }
            info.SoftwareVersion = pFirmware;
        }

        public void AddKeyboardTypeToLastEntry(string pKeyType)
        {

            var info = GetRegisterInfoFromLastEntry();
            if (info == null)
            {
                return;
            }
            info.KeyboardType = pKeyType;
        }

        public void AddTransactionID(FileInfo pFile, int pIndex, DateTime pDate, long pTransactionID)
        {
            var toAdd = new IndexEntry { Index = pIndex, Date = pDate, TransactionID = pTransactionID };
            Add(toAdd);
        }

        /// <summary>
        /// Files are matched by Name only, not full path, so equally named files in different
        /// folders count as the same; entries without a FileInfo never match.
        /// </summary>
        public bool Contains(FileInfo pInfo, long pIndex)
        {
            foreach (var entry in this)
            {
                if ((entry.FileInfo != null) && (entry.FileInfo.Name == pInfo.Name) && (entry.Index == pIndex))
                {
                    return true;
                }
            }
            return false;
        }

        public bool AnythingIndexed()
        {
            return this.Count > 0;
        }

        /// <summary>
        /// Starts at 0, so an empty index or one with no positive receipt number returns 0.
        /// </summary>
        public long GetHighestReceiptNumber()
        {
            var max = (long)0;
            foreach (var indexEntry in this)
            {
                if ((indexEntry != null) && indexEntry.ReceiptNumber > max)
                {
                    max = indexEntry.ReceiptNumber;
                }
            }
            return max;
        }

        /// <summary>
        /// Returns DateTime.MinValue when no entry exists.
        /// </summary>
        public DateTime GetHighestDate()
        {
            var max = DateTime.MinValue;
            foreach (var indexEntry in this)
            {
                if ((indexEntry != null) && indexEntry.Date > max)
                {
                    max = indexEntry.Date;
                }
            }
            return max;
        }

        /// <summary>
        /// Only entries with a nonzero TransactionID count; without any the result is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime GetHighestTransactionDate()
        {
            var max = DateTime.MinValue;
            foreach (var indexEntry in this)
            {
                if ((indexEntry != null) && (indexEntry.Date > max) && ( indexEntry.TransactionID != 0) )
                {
                    max = indexEntry.Date;
                }
            }
            return max;
        }

        /// <summary>
        /// Returns long.MaxValue for an empty index; every non-null entry takes part, whatever kind
        /// it is.
        /// </summary>
        public long GetLowestReceiptNumber()
        {
            var min = long.MaxValue;
            foreach (var indexEntry in this)
            {
                if ((indexEntry != null) && indexEntry.ReceiptNumber < min)
                {
                    min = indexEntry.ReceiptNumber;
                }
            }
            return min;
        }

        /// <summary>
        /// The list is reversed in place to scan from newest to oldest, and the finally block
        /// restores the order even after the early return or an exception; while this runs the list
        /// must not be read or changed elsewhere. Exceptions are swallowed and give null.
        /// </summary>
        public TSEInfo GetLastTSEInfo()
        {

            Reverse();
            try
            {
                foreach (var entry in this)
                {
                    if (entry != null)
                    {
                        if (entry.TSEInfo != null)
                        {
                            return entry.TSEInfo;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Reverse();
            }
            return null;
        }

        /// <summary>
        /// Delegates to the producer list built by GetDataProducer, which holds producers in order
        /// of first appearance.
        /// </summary>
        public RegisterInfo GetLastCashRegisterInfo()
        {
            var info = GetDataProducer();
            if (info != null)
            {
                return info.GetLastCashregisterInfo();
            }
            return null;
        }

        public RegisterInfo GetNewestCompleteCashregisterInfo()
        {
            var list = GetDataProducer();
            if (list != null)
            {
                return list.GetNewestCompleteCashregisterInfo();
            }
            return null;
        }

        /// <summary>
        /// Walks from the last entry back so newer register infos come first; AddIfNotExists keeps
        /// a repeated info from being added twice.
        /// </summary>
        public RegisterInfoList GetAllCashregisterInfo()
        {
            var list = new RegisterInfoList();
            try
            {
                for (var i = Count - 1; i >= 0; i--)
                {
                    var entry = this[i];
                    if (entry != null)
                    {
                        if (entry.RegisterInfo != null)
                        {
                            list.AddIfNotExists(entry.RegisterInfo);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// A date filter takes priority over the ID filter, and an ID filter is only used when
        /// something is set in it; with neither, the whole file is one range, e.g. a 1000-byte file
        /// gives Start 0, End 999. A null file gives null, a null parameter an empty list.
        /// </summary>
        public IndexRanges GetRangesToInterpret(InterpretationParameter pPara, FileInfo pFileInfo, bool pUseEndOfFileAsIndex = false)
        {
            if (pFileInfo == null)
            {
                return null;
            }
            var ranges = new IndexRanges();
            if (pPara == null)
            {
                return ranges;
            }

            if (pPara.DateFilter != null)
            {
                ranges = GetRangesByDate(pPara.DateFilter, pFileInfo, pUseEndOfFileAsIndex);
            }
            else if ((pPara.IDFilter != null) && pPara.IDFilter.AnythingSet())
            {
                ranges = GetRangesBySigCounter(pPara.IDFilter, pFileInfo);
            }
            else
            {
                // set whole file is to be interpreted
                var range = new IndexRange
                {
                    StartIndex = 0,
                    EndIndex = pFileInfo.Length - 1,
                };
                ranges.Add(range);
            }

            return ranges;
        }

        /// <summary>
        /// With pUseEndOfFile the file length is returned; otherwise the highest Index of any entry
        /// in this whole index, not only of the given file, or 0 when empty.
        /// </summary>
        private long GetMaxIndex(FileInfo pFileInfo, bool pUseEndOfFile)
        {
            if (pUseEndOfFile)
            {
                return pFileInfo.Length;
            }

            var max = (long)0;
            foreach (var entry in this)
            {
                if ((entry != null) && entry.Index > max)
                {
                    max = entry.Index;
                }
            }
            return max;
        }

        /// <summary>
        /// Builds one range that grows over every entry of the file whose signature counters fall
        /// in the filter. The range is added even if nothing matches, leaving Start 0, End 0.
        /// </summary>
        private IndexRanges GetRangesBySigCounter(NumberRange pNumberRange, FileInfo pFileInfo)
        {
            if (pFileInfo == null)
            {
                throw new ArgumentNullException();
            }
            var ranges = new IndexRanges();
            var range = new IndexRange();
            for (var i = 0; i < Count; i++)
            {
                var curEntry = this[i];
                if ((curEntry != null) && ( curEntry.ContainsSignatureCounterRange(pNumberRange)) &&  ( curEntry.IsFromFile(pFileInfo)))
                {
                    // End of file is defined by a new file or the end of the file is related to an event,
                    // which is not in the possible range.
                    var index = IndexOf(curEntry) + 1;
                    IndexEntry nextAfterCurrent = null;
                    // Index is the position after the current entry; any following entry,
                    // including the final entry of the list, can be taken as the successor.
                    if (Count > index)
                    {
                        nextAfterCurrent = this[index];
                    }

                    // FileInfo objects are compared by reference, so a neighbour carrying another
                    // FileInfo instance for the same file, or none as transaction entries have,
                    // ends the file here.
                    if ((nextAfterCurrent == null) || (nextAfterCurrent.FileInfo != curEntry.FileInfo))
                    {
                        // Endpoint found end of file reached
                        range.AddIndex(pFileInfo.Length);
                    }
                    else
                    {
                        // A new range starts at 0 and AddIndex never raises Start, so the first
                        // match sets Start explicitly; e.g. matches at 100 and 200 followed by an
                        // entry at 300 give Start 100, End 200, and if the entry at 300 also
                        // matched and were last in its file, End would become the file length.
                        if (range.StartIndex == 0)
                        {
                            range.StartIndex = curEntry.Index;
                        }
                        range.AddIndex(curEntry.Index);
                    }
                }
            }
            ranges.Add(range);

            return ranges;
        }

        /// <summary>
        /// Walks the file's entries in list order and turns each run of consecutive date matches
        /// into one range; the first non-matching entry after a run closes it with its own Index as
        /// End. E.g. entries at 0, 400, 800 and 1200 dated days 1 to 4, filtered for days 2 and 3:
        /// 400 sets Start, 800 sets End, and 1200 closes the range at 1200, giving 400 to 1200.
        /// </summary>
        private IndexRanges GetRangesByDate(TimeRange pParaDateFilter, FileInfo pFileInfo, bool pUseFileAsMax = false)
        {

            if (pFileInfo == null)
            {
                throw new ArgumentNullException();
            }

            var filteredOnFile = FilterByFile(pFileInfo);

            var ranges = new IndexRanges();
            IndexRange curEntry = null;
            var hasValidEntry = false;
            var startIndexSet = false;
            foreach (var entry in filteredOnFile)
            {
                if (entry.ContainsDateRange(pParaDateFilter))
                {
                    if (!hasValidEntry)
                    {
                        curEntry = new IndexRange();
                        startIndexSet = false;
                    }

                    // IsEndOfFile is asked on the filtered index, so it looks at the next entry
                    // taken from this file.
                    if (filteredOnFile.IsEndOfFile(entry))
                    {
                        var index = GetMaxIndex(pFileInfo, pUseFileAsMax);
                        curEntry.EndIndex = index;
                        // A run that starts on the last entry of the file reaches to the file end,
                        // and its start is that entry's position.
                        if (!hasValidEntry)
                        {
                            // For a run beginning at the final entry, e.g. a 1600-byte file whose
                            // only match is the entry at 1200, the range becomes Start 1200, End
                            // 1600 regardless of pUseFileAsMax.
                            index = GetMaxIndex(pFileInfo, true);
                            curEntry.EndIndex = index;
                            if (curEntry.StartIndex == 0)
                            {
                                curEntry.StartIndex = entry.Index;
                            }
                        }
                    }
                    else if (filteredOnFile.IsStartOfFile(entry))
                    {
                        // A run that includes the file's first entry starts at position 0 rather
                        // than at that entry's Index.
                        curEntry.StartIndex = 0;
                        startIndexSet = true;
                    }
                    else if (startIndexSet)
                    {
                        curEntry.EndIndex = entry.Index;
                    }
                    else
                    {
                        curEntry.StartIndex = entry.Index;
                        startIndexSet = true;
                    }
                    hasValidEntry = true;
                }
                else
                {
                    if (curEntry != null)
                    {
                        curEntry.EndIndex = entry.Index;
                        ranges.Add(curEntry);
                        curEntry = null;
                    }
                    hasValidEntry = false;
                }
            }

            // A run still open after the last entry is added here.
            if (curEntry != null)
            {
                ranges.Add(curEntry);
            }
            return ranges;
        }

        /// <summary>
        /// The sub-index keeps this index's Owner and entry order.
        /// </summary>
        private JournalIndex FilterByFile(FileInfo pFileInfo)
        {
            var index = new JournalIndex(Owner);
            foreach (var indexEntry in this)
            {
                if (indexEntry.IsFromFile(pFileInfo))
                {
                    index.Add(indexEntry);
                }
            }
            return index;
        }

        /// <summary>
        /// An entry with no predecessor, or whose predecessor has another FullName, starts a file;
        /// both entries need a FileInfo.
        /// </summary>
        private bool IsStartOfFile(IndexEntry pEntry)
        {
            var lastEntry = GetLastEntryOf(pEntry);
            if (lastEntry == null)
            {
                return true;
            }
            return lastEntry.FileInfo.FullName != (pEntry.FileInfo.FullName);
        }

        private IndexEntry GetLastEntryOf(IndexEntry pEntry)
        {
            var index = IndexOf(pEntry);
            if (index > 0)
            {
                return this[index - 1];
            }
            return null;
        }

        /// <summary>
        /// Mirror of IsStartOfFile, using the successor instead of the predecessor.
        /// </summary>
        private bool IsEndOfFile(IndexEntry pEntry)
        {
            var nextEntry = GetNextEntryOf(pEntry);
            if (nextEntry == null)
            {
                return true;
            }
            return nextEntry.FileInfo.FullName != (pEntry.FileInfo.FullName);
        }

        private IndexEntry GetNextEntryOf(IndexEntry pEntry)
        {
            var index = IndexOf(pEntry) + 1;
            if (Count > index)
            {
                return this[index];
            }
            return null;
        }

        /// <summary>
        /// Cash register owners get receipt number ranges and security data owners transaction ID
        /// ranges; with a null or other owner NumberRanges stays unset.
        /// </summary>
        public JournalMetadata.JournalMetadata CreateMetadata()
        {
            var meta = new JournalMetadata.JournalMetadata { TimeRange = GetTimeRange(), DataProducerInfo = GetDataProducer() };
            if (Owner != null)
            {
                if (Owner is ACashregisterJournalModel)
                {
                    meta.NumberRanges = GetReceiptNumberRanges();
                }
                else if (Owner is ASecurityDataModel)
                {
                    meta.NumberRanges = TransactionNumberRanges();
                }
            }
            return meta;
        }

        /// <summary>
        /// E.g. IDs 5, 6, 6, 7, 1, 2 put 5 to 7 in one range and 1, 2 in the next; entries with ID
        /// 0 are added to the current range but don't change lastNumber. The last range is always
        /// added, even when empty.
        /// </summary>
        private NumberRanges TransactionNumberRanges()
        {
            var ranges = new NumberRanges();
            var lastNumber = (long)0;
            var curRange = new NumberRange { Caption = "TID" };
            for (var i = 0; i < Count; i++)
            {
                var entry = this[i];
                if (entry != null)
                {
                    var curNumber = entry.TransactionID;
                    // lastNumber is the previous nonzero number; a 1 after a higher number marks a
                    // counter reset and starts a new range, while the several log messages of one
                    // transaction share its number.
                    if ((curNumber == 1) && (lastNumber > 1))
                    {
                        ranges.Add(curRange);
                        curRange = new NumberRange { Caption = "TID" };
                    }
                    if (curNumber != 0)
                    {
                        lastNumber = curNumber;
                    }
                    curRange.Add(curNumber);
                }
            }
            ranges.Add(curRange);
            return ranges;
        }

        /// <summary>
        /// lastNumber is only taken from the first entry with a nonzero number and never updated,
        /// so after that every receipt number 1 starts a new range: 3, 4, 1, 2, 1 gives 3 to 4, 1
        /// to 2 and 1. A 1 in that first position does not split.
        /// </summary>
        private NumberRanges GetReceiptNumberRanges()
        {
            var ranges = new NumberRanges();
            var lastNumber = (long)0;
            var curRange = new NumberRange { Caption = "R#" };
            foreach (var indexEntry in this)
            {
                if (indexEntry != null)
                {
                    var curNumber = indexEntry.ReceiptNumber;
                    if (lastNumber == 0)
                    {
                        lastNumber = curNumber;
                    }
                    else if (curNumber == 1)
                    {
                        ranges.Add(curRange);
                        curRange = new NumberRange { Caption = "R#" };
                    }
                    curRange.Add(curNumber);
                }
            }
            ranges.Add(curRange);
            return ranges;
        }

        /// <summary>
        /// On an empty index Start is DateTime.MaxValue and End DateTime.MinValue.
        /// </summary>
        private TimeRange GetTimeRange()
        {
            return new TimeRange { Start = GetLowestDate(), End = GetHighestDate() };
        }

        /// <summary>
        /// Creates an empty RegisterInfo on the last entry when it has none, so the ToLastEntry
        /// setters always have an object to fill; an empty index gives null and the setters then do
        /// nothing.
        /// </summary>
        private RegisterInfo GetRegisterInfoFromLastEntry()
        {
            if (Count == 0)
            {
                return null;
            }

            var curEntry = this.Last();
            if (curEntry == null)
            {
                return null;
            }
            if (curEntry.RegisterInfo == null)
            {
                curEntry.RegisterInfo = new RegisterInfo("", "");
            }
            return curEntry.RegisterInfo;
        }

        /// <summary>
        /// Each distinct producer is added once, in order of first appearance, as decided by
        /// ContainsDataProducer; one entry may add both its TSE info and its register info.
        /// </summary>
        public DataProducerList GetDataProducer()
        {
            var list = new DataProducerList();
            foreach (var entry in this)
            {
                if (entry != null)
                {
                    if (entry.TSEInfo != null)
                    {
                        if (!list.ContainsDataProducer(entry.TSEInfo))
                        {
                            list.Add(entry.TSEInfo);
                        }
                    }
                    if (entry.RegisterInfo != null)
                    {
                        if (!list.ContainsDataProducer(entry.RegisterInfo))
                        {
                            list.Add(entry.RegisterInfo);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Entries dated DateTime.MinValue are skipped as undated; with none left the result is
        /// DateTime.MaxValue.
        /// </summary>
        public DateTime GetLowestDate()
        {
            var min = DateTime.MaxValue;
            foreach (var indexEntry in this)
            {
                if ((indexEntry != null) && (indexEntry.Date != DateTime.MinValue) && (indexEntry.Date < min))
                {
                    min = indexEntry.Date;
                }
            }
            return min;
        }

        /// <summary>
        /// Skips MinValue and MaxValue dates; duplicates are kept.
        /// </summary>
        public DateList GetAllDates()
        {
            var list = new DateList();
            foreach (var indexEntry in this)
            {
                if ((indexEntry != null) && (indexEntry.Date != DateTime.MinValue && indexEntry.Date != DateTime.MaxValue))
                {
                    list.Add(indexEntry.Date);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a new sorted list and leaves this index unchanged.
        /// </summary>
        public List<IndexEntry> SortByDateAndReceiptNumber()
        {
            return this.OrderBy(p => p.Date).ThenBy(p => p.ReceiptNumber).ToList();
        }

        /// <summary>
        /// Reorders this index in place by full path, then position; every entry needs a FileInfo
        /// here. The range builders read neighbours in list order, so this order keeps each file's
        /// entries together and by rising position.
        /// </summary>
        public void SortByFileAndIndex()
        {
            var sorted = this.OrderBy(p => p.FileInfo.FullName).ThenBy(p => p.Index).ToList();
            Clear();
            foreach (var indexEntry in sorted)
            {
                Add(indexEntry);
            }
        }

        public override string ToString()
        {
            var retVal = "";
            foreach (var indexEntry in this)
            {
                retVal += indexEntry + "\n";
            }
            return retVal;
        }

        /// <summary>
        /// Passes each register serial with its entry's model to SerialNumberHelper and stores the
        /// returned serial.
        /// </summary>
        public void AddCashregisterModelPrefixToSerial()
        {
            foreach (var registerInfo in this)
            {
                if (registerInfo.RegisterInfo != null)
                {
                    var registerModel = registerInfo.RegisterInfo.CashregisterModel;
                    registerInfo.RegisterInfo.Serial = SerialNumberHelper.AddModelPrefixToSerialNumberIfNotExist(registerInfo.RegisterInfo.Serial, registerModel);
                }
            }
        }
    }

    /// <summary>
    /// Start and End positions in a journal file, in the same units as FileInfo.Length; a default
    /// range is 0 to 0.
    /// </summary>
    public class IndexRange
    {
        public IndexRange()
        {
            // nop
        }

        public long StartIndex { get; set; }
        public long EndIndex { get; set; }

        public IndexRange(IndexRange pOther)
        {
            StartIndex = pOther.StartIndex;
            EndIndex = pOther.EndIndex;
        }

        public IndexRange(long pFromIndex, long pIndexTo)
        {
            StartIndex = pFromIndex;
            EndIndex = pIndexTo;
        }

        public override string ToString()
        {
            return "Start: " + StartIndex + " End: " + EndIndex;
        }

        /// <summary>
        /// Only widens the range: e.g. Start 100, End 200 with AddIndex(50) gives Start 50, and
        /// AddIndex(300) gives End 300.
        /// </summary>
        public void AddIndex(long pEntryIndex)
        {
            if (EndIndex < pEntryIndex)
            {
                EndIndex = pEntryIndex;
            }
            if (StartIndex > pEntryIndex)
            {
                StartIndex = pEntryIndex;
            }
        }
    }

    public class IndexRanges : List<IndexRange>
    {
        /// <summary>
        /// Returns null when the list is empty.
        /// </summary>
        public IndexRange GetFirstItem()
        {
            if (Count > 0)
            {
                return this[0];
            }
            return null;
        }
    }
}
