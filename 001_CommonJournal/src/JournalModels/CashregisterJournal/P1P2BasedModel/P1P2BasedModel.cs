/*
 * Holds the files and interpreted records of a cash-register journal whose records are classified
 * by P1/P2 bytes, and answers queries over them. Files come in through SetFiles, which wraps each
 * accepted file by journal subtype, drops duplicates by checksum and keeps the wrapped list and
 * the inherited raw file list in step. CreateIndex merges the per-file indexes. Interpret then
 * reads the indexed ranges of every file into RecordList, applies the subtype's fixes and
 * post-processing, and records timing metadata. When a list is missing, the query methods return
 * false, zero, an empty list or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common_Journal.Exceptions;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.General.Exceptions;
using Common_Journal.General.StatusReporting;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Analysis;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Fixes;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Fixes;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Searcher;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.Interpreter.InterpreterMetadata;
using CytaNex.Helper.ByteList;
using CytaNex.IF.LogMessageLink;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel
{
    public abstract class P1P2BasedModel : ACashregisterJournalModel
    {
        #region INDIVIDUAL FIELDS

        /// <summary>
        /// Wrapped journal files, each with a checksum. It hides the inherited FileInfo, which
        /// holds the matching raw FileInfo objects and is filled alongside this list in SetFiles.
        /// </summary>
        public P1P2BasedFileList FileInfo { get; set; }

        /// <summary>
        /// Records produced by Interpret. Each Interpret call replaces it with a fresh list, and it
        /// stays null until the first call.
        /// </summary>
        public P1P2BasedRecordList RecordList { get; set; }

        #endregion

        #region INHERITED METHODS

        /// <summary>
        /// Only forwards to the base implementation. Interpret calls it after the subtype fixes, so
        /// post-processing sees the fixed records.
        /// </summary>
        public void DoPostProcessing()
        {
            base.DoPostProcessing();
        }

        /// <summary>
        /// Every P1P2-based model gets its own P1P2ModelAnalyzer, while the validator, searcher and
        /// converter come from the concrete subtype.
        /// </summary>
        protected P1P2BasedModel(FiscalDataModel pModelName, string pSchemeVersion,
                                 AP1P2BasedModelValidator pValidator, P1P2BasedSearcher pSearcher, Converter.JournalConverterList pConverter)
            : base(pModelName, pSchemeVersion, pValidator, pSearcher, new P1P2ModelAnalyzer(), pConverter)
        {
        }

        /// <summary>
        ///   Determines if the interpreted time range is completely assigned to this journal
        /// </summary>
        /// <param name="pTimeRange">timerange to check</param>
        /// <returns>true if timerange is assigned to this journal</returns>
        public override bool TimeRangeInterpreted(TimeRange pTimeRange)
        {
            if (pTimeRange == null) return false;

            if (RecordList != null)
            {
                DateTime lowerDate = RecordList.GetLowestDate();
                DateTime higherDate = RecordList.GetHighestDate();

                // True only when both the earliest and the latest record date fall inside the
                // range. For example, records from 08:00 to 18:00 checked against a range of 09:00
                // to 20:00 give false, because the lowest date lies outside.
                return pTimeRange.Contains(lowerDate) && pTimeRange.Contains(higherDate);
            }

            // Without interpreted records, no range counts as covered.
            return false;
        }

        public P1P2BasedRecordList GetSortedHeader()
        {
            // Builds a new list of the header records ordered by date, then by receipt number.
            // Headers (10:00, 5), (09:00, 7), (10:00, 3) come out as (09:00, 7), (10:00, 3),
            // (10:00, 5).
            P1P2BasedRecordList returnValue = new P1P2BasedRecordList(this);

            P1P2BasedRecordList recordsByType = GetRecordsByType(P2ContentType.Header);

            // Returns null rather than an empty list when there are no records or the content-type
            // lookup yields null.
            if (recordsByType == null) return null;

            foreach (P1P2BasedRecord record in recordsByType.OrderBy(p => p.GetDate()).ThenBy(p => p.GetReceiptNumber()))
            {
                returnValue.Add(record);
            }

            return returnValue;
        }

        public LogMessageLinkList GetAllLogMessageLinks()
        {
            // Collects one LogMessageLink per LogMessageLink record. The result is never null; it
            // is only empty when nothing is found.
            LogMessageLinkList returnValue = new LogMessageLinkList();

            if (RecordList != null)
            {
                P1P2BasedRecordList recordsByType = RecordList.GetRecordsByContentType(P2ContentType.LogMessageLink);

                if (recordsByType != null)
                {
                    foreach (P1P2BasedRecord currentRecord in recordsByType)
                    {
                        if (currentRecord != null && currentRecord.Content != null)
                        {
                            // Field 0 holds the TSE serial as text and field 1 the signature
                            // counter. Records without content are skipped.
                            string tseSerial = currentRecord.Content.GetContentAsString(0);

                            long receiptNumber = currentRecord.Content.GetContentAsLong(1);

                            LogMessageLink newLink = new LogMessageLink {TSESerial = new ByteList(tseSerial), SignatureCounter = receiptNumber};

                            returnValue.Add(newLink);
                        }
                    }
                }
            }


            return returnValue;
        }

        public override DirectoryInfo GetBasePath()
        {
            // Derives the journal folder from the first file only. The result is null when there
            // are no files, when the first entry or its FileInfo is null, or when the file has no
            // directory.
            if (FileInfo != null && FileInfo.Count > 0)
            {
                P1P2BasedFile firstFile = FileInfo.First();

                if (firstFile != null && firstFile.FileInfo != null)
                {
                    DirectoryInfo directory = firstFile.FileInfo.Directory;

                    if (directory == null)
                    {
                        return null;
                    }

                    // An IXNOVIK journal whose files sit in a folder named with "IXNOVIK" reports the
                    // parent folder as its base path. Only the first file's location is used.
                    if (this is IXNOVIK.IXNOVIK && directory.Name.Contains("IXNOVIK"))
                    {
                        directory = directory.Parent; // Ixnovik files are assigned to GIVE subfolder
                    }

                    return directory;
                }
            }

            return null;
        }

        /// <summary>
        ///   Determines if the current journal instance contains a specific reciept number for a given date
        /// </summary>
        /// <param name="pCurrentDate">The date of the reciept number to look for</param>
        /// <param name="pCurrentReceiptNumber">The reciept number looked for</param>
        /// <returns></returns>
        public bool ContainsReceipt(DateTime pCurrentDate, long pCurrentReceiptNumber)
        {
            // Scans every record but compares only headers. The DateTime comparison is exact, so a
            // header at 10:15:30 does not match a query for 10:15:00 with the same receipt number.
            if (RecordList != null)
            {
                foreach (P1P2BasedRecord currentHeader in RecordList)
                {
                    if (currentHeader != null && currentHeader.IsHeader())
                    {
                        DateTime headerDate = currentHeader.GetDate();

                        long headerReceiptNo = currentHeader.GetReceiptNumber();

                        if (headerDate == pCurrentDate && pCurrentReceiptNumber == headerReceiptNo)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        protected bool ElementExist(P1P2BasedFile pSingleFile)
        {
            // Detects duplicates by checksum, not by path, so the same content under another name
            // counts as existing. A null argument throws, and a missing file list gives false.
            if (pSingleFile == null)
            {
                throw new ArgumentNullException();
            }

            if (FileInfo == null) return false;

            return FileInfo.GetElementByChecksum(pSingleFile.CheckSum) != null;
        }

        /// <summary>
        ///   Returns the count of all records in all elements
        /// </summary>
        /// <returns></returns>
        public int GetTotalRecordCount()
        {
            // Counts whatever Interpret collected, so the count is zero before the first
            // interpretation.
            if (RecordList != null)
            {
                return RecordList.Count;
            }

            return 0;
        }

        public P1P2BasedRecordList GetRecordsByType(P2ContentType pContentType)
        {
            // Returns null rather than an empty list before interpretation, so callers such as
            // GetSortedHeader must check for null.
            if (RecordList != null)
            {
                return RecordList.GetRecordsByContentType(pContentType);
            }

            return null;
        }

        public bool AnyRecordsExists()
        {
            return RecordList != null && RecordList.Count > 0;
        }

        protected override JournalIndex CreateIndex()
        { 
            // Merges the index of each wrapped file into one journal index through AddOther and
            // stores how long the merge took. Entries without a FileInfo are skipped.
            JournalIndex returnValue = new JournalIndex(this);

            DateTime startIndexing = DateTime.Now;

            if (FileInfo != null)
            {
                for (int currentFileIndex = 0; currentFileIndex < FileInfo.Count; currentFileIndex++)
                {
                    P1P2BasedFile currentElement = FileInfo[currentFileIndex];

                    if (currentElement != null && currentElement.FileInfo != null)
                    {
                        JournalIndex currentIndex = currentElement.CreateIndex();

                        if (currentIndex != null)
                        {
                            returnValue.AddOther(currentIndex);
                        }
                    }
                }
            }

            returnValue.IndexDuration = DateTime.Now - startIndexing;


            return returnValue;
        }

        /// <summary>
        /// Only EJAll and IXNOVIK journals accept files, and any other subclass ignores the call.
        /// With pFilterFiles false, the file-type check is bypassed and every file is taken.
        /// </summary>
        public override void SetFiles(FileInfo pFile, bool pFilterFiles = true)
        {
            // The wrapped list is created on first use so the checksum lookup below has a list to
            // query.
            if (FileInfo == null) FileInfo = new P1P2BasedFileList();

            FileInfo currentFile = pFile;

            // Both the EJAll and the IXNOVIK branch reject a file whose checksum is already present.
            if (this is EJAll)
            {
                if (JournalFileDeterminationHelper.IsEJFile(currentFile, false) || !pFilterFiles)
                {
                    // The file is wrapped before the duplicate test because the checksum is read
                    // from the wrapped object.
                    EJAllFile newFile = new EJAllFile(this, currentFile);

                    if (FileInfo == null) FileInfo = new P1P2BasedFileList();

                    // A duplicate returns before either list is touched, so each raw file is added
                    // only together with its wrapped counterpart.
                    if (FileInfo.ElementByCheckSumExists(newFile.CheckSum)) return;

                    FileInfo.Add(newFile);

                    if (base.FileInfo == null) base.FileInfo = new JournalFiles();

                    base.FileInfo.Add(currentFile);
                }
            }
            else if (this is IXNOVIK.IXNOVIK)
            {
                if (JournalFileDeterminationHelper.IsIXNOVIKFile(currentFile, false, false) || !pFilterFiles)
                {
                    IXNOVIKFile newFile = new IXNOVIKFile(this, currentFile);

                    if (!FileInfo.ElementByCheckSumExists(newFile.CheckSum))
                    {
                        FileInfo.Add(newFile);

                        // The raw file list is created here if it does not exist yet.
                        if (base.FileInfo == null) base.FileInfo = new JournalFiles();

                        base.FileInfo.Add(currentFile);
                    }
                }
            }
        }

        public override void SetFiles(List<FileInfo> pAsList, bool pFilterFiles = true)
        {
            // A null list leaves the files and BasePath unchanged.
            if (pAsList == null) return;

            if (FileInfo == null) FileInfo = new P1P2BasedFileList();

            if (base.FileInfo == null) base.FileInfo = new JournalFiles();

            foreach (FileInfo currentFile in pAsList)
            {
                // Each file passes through the single-file overload, which filters it by subtype
                // and drops duplicates.
                SetFiles(currentFile, pFilterFiles);
            }

            // Recomputed after the whole batch, so BasePath follows whichever file is first in the
            // wrapped list.
            BasePath = GetBasePath();
        }



        public override void Interpret(InterpretationParameter pPara)
        {
            // RecordList is rebuilt from scratch on every call. Without a JournalIndex it stays
            // empty and no metadata is written.
            RecordList = new P1P2BasedRecordList(this);

            if (JournalIndex != null)
            {
                DateTime startInterpretation = DateTime.Now;

                if (FileInfo != null)
                {
                    // Files are read with the oldest LastWriteTime first, so records from older
                    // files come earlier in RecordList.
                    foreach (P1P2BasedFile fileToInterpret in FileInfo.OrderBy(p => p.FileInfo.LastWriteTime))
                    {
                        // Only the index ranges selected for the interpretation parameters are
                        // read, not the whole file.
                        IndexRanges ranges = JournalIndex.GetRangesToInterpret(pPara, fileToInterpret.FileInfo, true);

                        if (ranges != null)
                        {
                            foreach (IndexRange currentRange in ranges)
                            {
                                if (currentRange != null)
                                {
                                    P1P2BasedRecordList fileRecords;

                                    // A failing range is logged when a log exists and then
                                    // skipped. The remaining ranges and files are still
                                    // interpreted, so the result can be partial.
                                    try
                                    {
                                        fileRecords = fileToInterpret.Interpret(currentRange);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (AStatusReportingComponent.Log != null)
                                        {
                                            AStatusReportingComponent.Log.Error(ex);
                                        }

                                        continue;
                                    }

                                    if (fileRecords != null)
                                    {
                                        if (RecordList == null) RecordList = new P1P2BasedRecordList(this);
                                        RecordList.AddRange(fileRecords);
                                    }
                                }
                            }
                        }
                    }
                }

                // Subtype fixes run on the full combined list after all files are read and before
                // post-processing.
                if (this is EJAll)
                {
                    EjAllFixing.DoEjAllFixes(RecordList);
                }
                else if (this is IXNOVIK.IXNOVIK)
                {
                    IXNOVIKFixing.DoFixes(RecordList);
                }

                DoPostProcessing();

                DateTime endInterpretation = DateTime.Now;

                if (InterpreterMetadata == null) InterpreterMetadata = new InterpreterMetadata();

                // The duration covers reading, fixes and post-processing, but not indexing.
                InterpreterMetadata.Duration = endInterpretation - startInterpretation;

                if (RecordList != null) InterpreterMetadata.EntriesInterpreted = RecordList.Count;
            }
        }



        public override string ToString()
        {
            string returnValue = base.ToString();

            long totalFileSize = 0;

            long fileCount = 0;

            if (FileInfo != null)
            {
                // The count includes null entries, while the size sum below skips them.
                fileCount = FileInfo.Count;

                foreach (P1P2BasedFile currentFile in FileInfo)
                {
                    if (currentFile != null)
                    {
                        totalFileSize += currentFile.GetFileSize();
                    }
                }
            }

            // For example, two files of 1024 and 2048 bytes pass 3072 to FileSizeToString and
            // append "in 2 elements".
            string fileSize = Common_Journal.Helper.Converter.ConvertHelper.FileSizeToString(totalFileSize);

            returnValue += "\nSize: " + fileSize;

            returnValue += "\nin " + fileCount + " elements";

            return returnValue;
        }

        #endregion
    }
}
