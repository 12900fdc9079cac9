using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator.DataTypes;
using Common_Journal.JournalModels.CashregisterJournal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator
{
    /// <summary>
    /// Restores receipts found in the FOUND.000 to FOUND.999 recovery folders into the journal
    /// files for their cash register serial.
    /// </summary>
    public static class JournalPartsReallocator
    {
        /// <summary>
        /// Deletes every recovery folder that exists, with its contents, and returns the deleted
        /// paths. Nothing else is cleaned up, so call it only after reallocation has finished.
        /// </summary>
        public static List<string> DeleteChunkDirectories(string pParaDriveLetter)
        {
            List<string> rslt = new List<string>();
            List<DirectoryInfo> chunkDirectories = GetChunksDirs(pParaDriveLetter);
            if (chunkDirectories == null)
            {
                return rslt;
            }
            foreach (DirectoryInfo chunkDirectory in chunkDirectories)
            {
                if (chunkDirectory != null)
                {
                    Directory.Delete(chunkDirectory.FullName, true);
                    rslt.Add(chunkDirectory.FullName);
                }
            }
            return rslt;
        }

        /// <summary>
        /// Writes each unique chunk receipt to its register's journal file, skipping receipts the
        /// journal already holds. Returns null only when preparation fails.
        /// </summary>
        public static ReallocationResult ReAllocate(ChunkFiles pChunkFiles, RepairParameter pPara, List<P1P2BasedModel> pJournals, JournalTool pTool)
        {
            if (pPara == null)
            {
                throw new System.ArgumentNullException();
            }

            ReallocationResult rslt = PrepareReAllocationData(pChunkFiles, pTool);
            if (rslt == null)
            {
                return null;
            }
            if (rslt.UniqeDataInChunks != null)
            {
                // Ordering by ID (serial, date, receipt number as text) fixes the append order, so
                // receipt 10 sorts before receipt 9 on the same day.
                foreach (ReAllocationData entry in rslt.UniqeDataInChunks.OrderBy(p => p.ID))
                {
                    if (pTool != null)
                    {
                        pTool.ProgressChangedHandler(null,
                            new ProgressChangedEventArgs(
                                0,
                                "reallocating to " + entry.Serial
                                )
                            );
                    }

                    // A null journal is allowed: the duplicate check is skipped and the receipt is
                    // still written to a file built from its serial.
                    P1P2BasedModel journal = GetJournalBySerial(entry.Serial, pJournals);


                    // Entries with no bytes or an unreadable date (DateTime.MinValue) are dropped
                    // silently and are listed in no result.
                    if (entry.Bytes != null && entry.DateTime != System.DateTime.MinValue)
                    {
                       
                        string filePath;
                        if (journal != null)
                        {
                            if (journal.ContainsReceipt(entry.DateTime, entry.ReceiptNumber))
                            {
                                // duplicate in journal
                                if (rslt.DupesInJournal == null)
                                {
                                    rslt.DupesInJournal = new ReAllocationDataList();
                                }
                                rslt.DupesInJournal.Add(entry);
                                if (pTool != null)
                                {
                                    pTool.ProgressChangedHandler(null,
                                        new ProgressChangedEventArgs(0,
                                            "data is already contained in journal " + entry.DateTime.ToString("d") +
                                            " R#" + entry.ReceiptNumber.ToString()));
                                }
                                continue;
                            }
                        }
                        

                            // Any journal mode other than IXNOVIK or EJALL leaves the path empty, so
                            // nothing is written for that entry.
                            filePath = "";
                            if (pPara.JournalMode == JournalMode.IXNOVIK)
                            {
                                filePath = FileNameHelper.GetIXNOVIKFilename(entry.DateTime, entry.Serial, pPara.DriveLetter, "restored");
                            }
                            else
                                if (pPara.JournalMode == JournalMode.EJALL)
                                {
                                    filePath = FileNameHelper.CreateEJALLFileName(entry.Serial);
                                    if (pTool != null)
                                    {
                                        pTool.ProgressChangedHandler(null,
                                            new ProgressChangedEventArgs(0,
                                                "file created: " + filePath));
                                    }
                                }

                            if (!string.IsNullOrEmpty(filePath))
                            {
                                //prefix with drive letter
                                filePath = pPara.DriveLetter + filePath;
                                // Creating the empty file first lets CreatedFiles record only
                                // files this run brought into being, kept apart from existing
                                // journals that were appended to.
                                if (!File.Exists(filePath))
                                {
                                    FileInfo fi = new FileInfo(filePath);
                                    if (fi.Directory == null)
                                    {
                                        //this can't be, unless filePath Is set To C:\....
                                        continue;
                                    }
                                    if (!fi.Directory.Exists)
                                    {
                                        Directory.CreateDirectory(fi.Directory.FullName);
                                    }
                                    // The using block closes the handle at once, so the append
                                    // that follows can open the file.
                                    using (File.Create(filePath))
                                    {
                                        {
                                            if (rslt.CreatedFiles == null)
                                            {
                                                rslt.CreatedFiles = new List<string>();
                                            }
                                            rslt.CreatedFiles.Add(filePath);
                                        }
                                    }
                                }
                                FileHelper.AppendBytesToFile(filePath, entry.Bytes);
                                if (rslt.Restored == null)
                                {
                                    rslt.Restored = new ReAllocationDataList();
                                }
                                rslt.Restored.Add(entry);
                                if (pTool != null)
                                {
                                    pTool.ProgressChangedHandler(null,
                                        new ProgressChangedEventArgs(0,
                                            entry.Bytes.Count.ToString() + " writtin to " + filePath));
                                }
                            }
                        
                    }
                }
            }

            return rslt;
        }

        /// <summary>
        /// Builds one ChunkFileContent per chunk file that has at least one receipt record. Files
        /// that fail the index or interpretation checks are left out.
        /// </summary>
        private static ChunkFiles _InterpreteChunks(RepairParameter pPara, List<FileInfo> pFiles, JournalTool pJournalTool)
        {
            if (pJournalTool == null)
            {
                throw new System.ArgumentNullException();
            }
            if (pPara == null)
            {
                throw new System.ArgumentNullException();
            }

            ChunkFiles rslt = new ChunkFiles();
            // foreach chunk file...
            if (pFiles != null)
            {
                foreach (FileInfo fi in pFiles)
                {
                    if (fi != null)
                    {
                        P1P2BasedModel journal = GetJournalByJournalMode(pPara, fi, pJournalTool);
                        // and look if we have a journal reading interpretation in the meta inf of the chunk
                        if (journal != null)
                        {
                            // A null index is not treated as empty; such a journal goes on to
                            // serial determination.
                            if ((journal.JournalIndex != null) && (journal.JournalIndex.Count < 1))
                            {
                                // there is no receipt so no reason to restore ...
                                continue;
                            }
                            // we touch the SerialECR only, because origin ID is unsure at first sight 
                            // but will be touched later on determination of serialECR though ...
                            string chunkSerial =
                                CashregisterSerialDeterminationHelper.GetCashregisterSerial(pPara, journal);
                            ChunkFileContent content = new ChunkFileContent(fi) { SerialECR = chunkSerial };



                            InterpretationParameter ip = new InterpretationParameter();
                            // Interpret runs here a second time, after GetJournalByJournalMode has
                            // already run it, so RecordList is filled fresh before grouping.
                            journal.Interpret(ip);
                            if ((journal.RecordList != null) && (journal.RecordList.Count >= 1))
                            {
                                // Each header record is the key, and its dependent records are the
                                // value; this pairing is one receipt.
                                Dictionary<P1P2BasedRecord, P1P2BasedRecordList> founds = journal.RecordList.GroupByHeader();
                                content.FoundReceipts = founds;
                                rslt.Add(content);
                            }
                        }
                    }
                }
            }

            return rslt;
        }

        /// <summary>
        /// Turns each grouped receipt into a ReAllocationData. A receipt whose ID has already been
        /// seen goes to DupesInChunks rather than to the unique list.
        /// </summary>
        private static ReallocationResult PrepareReAllocationData(ChunkFiles pChunkFiles, JournalTool pTool)
        {
            ReallocationResult rslt = new ReallocationResult();

            if (pChunkFiles != null)
            {
                foreach (ChunkFileContent chunkFileContent in pChunkFiles)
                {
                    if ((chunkFileContent != null) && (chunkFileContent.FoundReceipts != null))
                    {

                        string serial = chunkFileContent.SerialECR;
                        decimal counter = 0.0M;
                        // A decimal counter keeps the percentage fractional until it is cast. For
                        // example, 1 of 3 gives 33.33, which is reported as 33.
                        decimal counterMax = chunkFileContent.FoundReceipts.Count;

                        foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> entry in chunkFileContent.FoundReceipts)
                        {
                            counter++;

                            P1P2BasedRecord obj = entry.Key;
                            if (obj != null)
                            {
                                P1P2BasedRecordList dependents = entry.Value;

                                // The header bytes come first and the dependents follow in list
                                // order, so the appended block keeps the receipt's record order.
                                ByteList content = new ByteList() { obj.PlainBytes };
                                if (dependents != null)
                                {
                                    foreach (P1P2BasedRecord dep in dependents)
                                    {
                                        if (dep != null)
                                        {
                                            content.Add(dep.PlainBytes);
                                        }
                                    }
                                }

                                ReAllocationData realloc = new ReAllocationData(obj.GetDate(), obj.GetReceiptNumber(), serial, content, chunkFileContent.ChunkFile);
                                if (pTool != null)
                                {
                                    decimal percent = counter / counterMax * 100;
                                    pTool.ProgressChangedHandler(null,
                                        new ProgressChangedEventArgs((int)percent, counter.ToString() + " of " + counterMax.ToString() + " receipts prepared for allocation")
                                        );
                                }
                                rslt.Add(realloc);
                            }
                        }
                    }
                }
            }

            return rslt;
        }

        /// <summary>
        /// The mode is checked only after FindChunks has scanned the drive, so an unsupported mode
        /// still walks the folders before it throws.
        /// </summary>
        public static ChunkFiles InterpreteChunks(RepairParameter pPara, JournalTool pJournalTool)
        {
            if (pPara == null)
            {
                throw new System.ArgumentNullException();
            }

            List<FileInfo> files = FindChunks(pPara.DriveLetter);


            switch (pPara.JournalMode)
            {
                case JournalMode.EJALL:
                    {
                        return _InterpreteChunks(pPara, files, pJournalTool);
                    }
                case JournalMode.IXNOVIK:
                    {
                        return _InterpreteChunks(pPara, files, pJournalTool);
                    }
                
                default:
                    {
                        throw new System.NotImplementedException();
                    }
            }
        }

        /// <summary>
        /// Probes FOUND.000 through FOUND.999 under the drive. Only these exact three-digit names
        /// are found; there is no wildcard search.
        /// </summary>
        private static List<DirectoryInfo> GetChunksDirs(string pParaDriveLetter)
        {
            List<DirectoryInfo> rslt = new List<DirectoryInfo>();
            string folderPath = pParaDriveLetter + @"FOUND.";
            for (int index = 0; index <= 999; ++index)
            {
                string num = "000";
                if (index < 10)
                {
                    num = "00" + index.ToString();
                }
                else if (index < 100)
                {
                    num = "0" + index.ToString();
                }
                else if (index < 1000)
                {
                    // Index never reaches 1000 here, so this branch always covers 100 to 999.
                    num = index.ToString() ?? "";
                }

                string directoryName = folderPath + num;
                if (Directory.Exists(directoryName))
                {
                    rslt.Add(new DirectoryInfo(directoryName));
                }

            }

            return rslt;
        }

        /// <summary>
        /// Returns the first journal whose producer serial matches exactly. Every journal inspected
        /// before the match has its index built synchronously, which can be costly.
        /// </summary>
        private static P1P2BasedModel GetJournalBySerial(string pChunkSerial, List<P1P2BasedModel> pJournals)
        {
            if (pJournals != null)
            {
                foreach (P1P2BasedModel journal in pJournals)
                {
                    if (journal != null)
                    {
                        journal.CreateIndex_Sync();
                        ADataProducerInfo producerInfo = journal.GetDataProducer();
                        if (producerInfo != null)
                        {
                            if (producerInfo.Serial == pChunkSerial)
                            {
                                return journal;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The handler subscriptions are never removed. The model is indexed and interpreted at
        /// once, so its JournalIndex and metadata are ready for the caller.
        /// </summary>
        private static P1P2BasedModel GetJournalByJournalMode(RepairParameter pPara, FileInfo pFile, JournalTool pJournalTool)
        {
            P1P2BasedModel rslt;
            if (pPara.JournalMode == JournalMode.EJALL)
            {
                rslt = new EJAll();
            }
            else
            if (pPara.JournalMode == JournalMode.IXNOVIK)
            {
                rslt = new IXNOVIK();
            }
            else
            {
                throw new System.NotImplementedException();
            }
            if (rslt.IndexCreator != null)
            {
                // pJournalTool must be non-null here; _InterpreteChunks checks this before it
                // calls in.
                rslt.IndexCreator.ProgressChanged += pJournalTool.ProgressChangedHandler;
            }
            if (rslt.InterpreteWorker != null)
            {
                rslt.InterpreteWorker.ProgressChanged += pJournalTool.ProgressChangedHandler;
            }
            rslt.SetFiles(new FileInfoList { pFile }, false);
            rslt.CreateIndex_Sync();
            rslt.Interpret(new InterpretationParameter());
            return rslt;
        }

        /// <summary>
        /// Lists only top-level files in each recovery folder; subfolders are not searched.
        /// </summary>
        public static List<FileInfo> FindChunks(string pParaDriveLetter)
        {
            List<FileInfo> rslt = new List<FileInfo>();
            List<DirectoryInfo> chunksDirs = GetChunksDirs(pParaDriveLetter);
            if (chunksDirs != null)
            {
                foreach (DirectoryInfo info in chunksDirs)
                {
                    if (info != null)
                    {
                        foreach (string fileName in Directory.GetFiles(info.FullName))
                        {
                            rslt.Add(new FileInfo(fileName));
                        }
                    }
                }
            }

            return rslt;
        }
    }
}
