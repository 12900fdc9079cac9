/*
 * Finds and strips "bad sector" blocks (blocks that ByteList reports as all maximum or all minimum
 * byte values) from journal and chunk files on a drive. CheckForBadSectors scans journal files
 * first and then chunk files, and stops at the first bad 512-byte block. RepairBadSectors can
 * create a backup first. It then passes each file through CleanBadSectorsFromFile, which writes a
 * filtered copy into a working directory chosen by the drive's serial and copies that copy back
 * over the original. CleanBadSectorsInMemory applies the same test to a byte list in 16-byte
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper
{
    public static class BadSectorFiltering
    {
        /// <summary>
        /// Returns false as soon as any journal or chunk file holds a bad block, and true
        /// otherwise. Only whole 512-byte blocks are examined, because the check relies on
        /// CheckBadSectorsInFile.
        /// </summary>
        public static bool CheckForBadSectors(string pDriveLetter, JournalTool pOwner = null)
        {
            if (string.IsNullOrEmpty(pDriveLetter))
            {
                throw new ArgumentNullException();
            }

            if (pOwner != null)
            {
                pOwner.Log("Checking journal files on TSE", LogEntryType.Info);
            }
            FileInfoList journalFiles = FileHelper.GetJournalFilesFromTSE(pDriveLetter);
            // When no journal files are found, an error is logged but the method still goes on to
            // check chunks, so it can still return true.
            if (journalFiles == null || journalFiles.Count < 1)
            {
                if (pOwner != null)
                {
                    pOwner.Log("no journal found", LogEntryType.Error);
                }
                //files not found
            }

            if (journalFiles != null)
            {
                if (pOwner != null)
                {
                    pOwner.Log("found " + journalFiles.Count + " files(s)", LogEntryType.Info);
                }
                foreach (FileInfo journalFile in journalFiles)
                {
                    if (journalFile == null)
                    {
                        continue;
                    }

                    // CheckBadSectorsInFile returns true for a clean file. It is called without an
                    // owner, so it neither logs per file nor reports progress.
                    bool hasBadSectors = !CheckBadSectorsInFile(journalFile);
                    if (hasBadSectors)
                    {
                        return false;
                    }
                }
            }

            if (pOwner != null)
            {
                pOwner.Log("Checking chunk-files on TSE", LogEntryType.Info);
            }
            // A null chunk list is skipped, and the check passes on what the journal files showed.
            List<FileInfo> chunkList = JournalPartsReallocator.FindChunks(pDriveLetter);
            if (chunkList != null)
            {
                if (pOwner != null)
                {
                    pOwner.Log("Checking chunk files on TSE", LogEntryType.Info);
                }
                foreach (FileInfo chunk in chunkList)
                {
                    bool hasBadSectors = !CheckBadSectorsInFile(chunk);
                    if (hasBadSectors)
                    {
                        return false;
                    }
                }
            }

            if (pOwner != null)
            {
                pOwner.Log("SectorCheck ok. No error", LogEntryType.Positive);
            }
            return true;
        }

        /// <summary>
        /// Bad blocks are dropped rather than replaced, so a repaired file is shorter than the
        /// original by the length of every removed block. Empty files are left untouched. The
        /// working copy stays in pWorkingDir after the copy-back.
        /// </summary>
        public static void CleanBadSectorsFromFile(FileInfo pFile, DirectoryInfo pWorkingDir, ARepairChainElement pOwner=null)
        {
            if (pFile == null)
            {
                throw new ArgumentNullException();
            }
            if (pFile.Length <= 0)
            {
                //cant work with empty files
                return;
            }

            if (pWorkingDir == null)
            {
                throw new Exception("internal error");
            }

            if (pOwner != null)
            {
                pOwner.Log("repairing " + pFile.FullName, LogEntryType.Info);
            }

            if (!pWorkingDir.Exists)
            {
                Directory.CreateDirectory(pWorkingDir.FullName);
            }
            // The copy keeps the original file name. Any earlier copy is deleted and an empty file
            // is created so that the appends below start from zero bytes.
            string newJournalFileFullpath = pWorkingDir.FullName + "\\" + pFile.Name;
            if (File.Exists(newJournalFileFullpath))
            {
                File.Delete(newJournalFileFullpath);
            }

            using (File.Create(newJournalFileFullpath)) { }

            // A file shorter than 512 bytes becomes one block of its own length. Example: a
            // 300-byte file gives blockSize 300 and one block.
            var blockSize = 512L;
            if (pFile.Length < blockSize)
            {
                blockSize = pFile.Length; //only one block
            }

            if (pOwner != null)
            {
                pOwner.Log("writing clean journal file to " + newJournalFileFullpath, LogEntryType.Info);
            }

            // A trailing partial block counts as a block of its own. Example: 1100 bytes gives 3
            // blocks, the last one 76 bytes long.
            long numberOfBlocks = (pFile.Length + blockSize - 1) / blockSize;
            if (pOwner != null)
            {
                pOwner.Log("blocksize: " + blockSize + " blocks: " + numberOfBlocks, LogEntryType.Info);
            }

            using (FileStream inputStream = new FileStream(pFile.FullName, FileMode.Open))
            {
                int bad = 0;
                for (int blockCounter = 0; blockCounter < numberOfBlocks; blockCounter++)
                {
                    if (pOwner != null && pOwner.Owner != null)
                    {
                        pOwner.Owner.ReportStatusIfNeccessary("still repairing. Current block: " + blockCounter + " / " + numberOfBlocks);
                    }
                    // The last block is trimmed to the bytes left. Example: for 1100 bytes, block
                    // 2 is Math.Min(512, 1100 - 1024) = 76 bytes.
                    byte[] bytesOfBlock = new byte[Math.Min(blockSize, pFile.Length - blockSize * blockCounter)];
                    inputStream.Seek(blockSize * blockCounter, SeekOrigin.Begin);
                    inputStream.Read(bytesOfBlock, 0, bytesOfBlock.Length);

                    ByteList byteListOfBlock = new ByteList(bytesOfBlock);
                    // A bad block is counted and skipped. Good blocks are appended in their
                    // original order, and the output file is reopened in append mode for each
                    // block.
                    if (IsBadSector(byteListOfBlock))
                    {
                        bad++;
                        continue;
                    }
                    using (var fs = new FileStream(newJournalFileFullpath, FileMode.Append))
                    {
                        fs.Write(byteListOfBlock.ToArray(), 0, byteListOfBlock.Count);
                    }
                }
                if (pOwner != null)
                {
                    pOwner.Log("Bad sectors found and filtered: " + bad, LogEntryType.Info);
                }
            }
            if (pOwner != null)
            {
                pOwner.Log("copy clean journal file to TSE.", LogEntryType.Info);
            }
            try
            {
                // Overwrites the original with the filtered copy. On failure the error is logged
                // and rethrown, and the original keeps its earlier content.
                File.Copy(newJournalFileFullpath, pFile.FullName, true);
                if (pOwner != null)
                {
                    pOwner.Log("done", LogEntryType.Info);
                }
            }
            catch (Exception e)
            {
                if (pOwner != null)
                {
                    pOwner.Log("failed: " + e.Message, LogEntryType.Error);
                }
                throw;
            }
        }

        /// <summary>
        /// Derives the working directory from pSerial through DirectoryHelper and delegates the
        /// rest of the work to the overload above.
        /// </summary>
        public static void CleanBadSectorsFromFile(FileInfo pFile, string pSerial, ARepairChainElement pOwner = null)
        {
            if (pFile == null)
            {
                throw new ArgumentNullException();
            }
            string workingDir = DirectoryHelper.GetAppdataDir_TSE_CleanJournal(pSerial);
            CleanBadSectorsFromFile(pFile, new DirectoryInfo(workingDir), pOwner);
        }

        /// <summary>
        /// A null block is never treated as bad.
        /// </summary>
        private static bool IsBadSector(ByteList pContent)
        {
            if (pContent == null)
            {
                return false;
            }
            return pContent.AllBytesMaxValue() || pContent.AllBytesMinValue();
        }

        /// <summary>
        /// Uses floor division, so a trailing partial block is never checked. Example: a 1100-byte
        /// file checks 2 blocks and ignores the last 76 bytes, and a file under 512 bytes checks
        /// none and returns true. Returns false on the first bad block found.
        /// </summary>
        public static bool CheckBadSectorsInFile(FileInfo pFile, ARepairChainElement pOwner = null)
        {
            if (pOwner != null)
            {
                pOwner.Log("bad sector checking for " + pFile.Name, LogEntryType.Info);
            }

            long blockSize = 512;
            long numberOfBlocks = pFile.Length / blockSize;
            if (pOwner != null)
            {
                pOwner.Log("blocksize: " + blockSize + " blocks: " + numberOfBlocks, LogEntryType.Info);
            }

            // Progress is reported through the owner's RepairTool, and only when an owner is
            // given.
            RepairTool tool = null;
            if (pOwner != null)
            {
                tool = pOwner.Owner;
            }
            using (FileStream inputStream = new FileStream(pFile.FullName, FileMode.Open))
            {
                for (int blockCounter = 0; blockCounter < numberOfBlocks; blockCounter++)
                {
                    if (tool != null)
                    {
                        tool.ReportStatusIfNeccessary("still checking. current block: " + blockCounter);
                    }

                    byte[] bytesOfBlock = new byte[blockSize];
                    inputStream.Seek(blockSize * blockCounter, SeekOrigin.Begin);
                    inputStream.Read(bytesOfBlock, 0, bytesOfBlock.Length);

                    if (IsBadSector(new ByteList(bytesOfBlock)))
                    {
                        if (pOwner != null)
                        {
                            pOwner.Log("Bad sector detected at " + blockCounter, LogEntryType.Error);
                            pOwner.Log("Maybe there are more bad sectors. aborting check", LogEntryType.Info);

                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A backup is made only when pOwner is given. If that backup fails, the method returns
        /// false before touching any file. The return value reflects only the journal files: a
        /// failure on a chunk is thrown, not returned.
        /// </summary>
        public static bool RepairBadSectors(RepairParameter pPara, ARepairChainElement pOwner = null)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            var driveLetter = pPara.DriveLetter;
            if (pOwner != null)
            {
                pOwner.Log("Trying to repair bad sectors in journal", LogEntryType.Info);
                if (!pOwner.CreateBackup(pPara))
                {
                   return false; 
                }
            }
            // All files share one working directory chosen by this serial.
            string serial = TSEHelper.GetSerialTSE(driveLetter);
            bool journalFilesCleared = true;
            var journalFilesList = FileHelper.GetJournalFilesFromTSE(driveLetter);
            if (journalFilesList != null)
            {
                if (pOwner != null)
                {
                    pOwner.Log("cleaning bad sectors from journalFiles. " + journalFilesList.Count + " files found", LogEntryType.Info);
                }

                for (int i = 0; i < journalFilesList.Count; i++)
                {
                    FileInfo journalFile = journalFilesList[i];
                    if (journalFile != null)
                    {
                        try
                        {
                            // Called without an owner, so nothing is logged per file. An exception
                            // here marks the result false, and the loop goes on with the next
                            // file.
                            CleanBadSectorsFromFile(journalFile, serial);
                        }
                        catch (Exception e)
                        {
                            if (pOwner != null)
                            {
                                pOwner.Log(e.Message, LogEntryType.Error);
                            }
                            journalFilesCleared = false;
                        }
                    }
                }
                if (pOwner != null)
                {
                    // The count logged is the number of files found, including any that failed to
                    // clean.
                    pOwner.Log("Bad sectors of " + journalFilesList.Count + " journalFiles fixed", LogEntryType.Positive);
                }
            }
            List<FileInfo> tseChunks = JournalPartsReallocator.FindChunks(pPara.DriveLetter);
            if (tseChunks != null)
            {
                if (pOwner != null)
                {
                    pOwner.Log("Removing bad sectors from chunks", LogEntryType.Info);
                }
                foreach (FileInfo chunk in tseChunks)
                {
                    // Not wrapped in try/catch, so an exception from any chunk leaves the method
                    // and the remaining chunks are skipped.
                    CleanBadSectorsFromFile(chunk, serial);
                }
                if (pOwner != null)
                {
                    pOwner.Log("Bad sectors of " + tseChunks.Count + " chunks fixed", LogEntryType.Positive);
                }
            }
            return journalFilesCleared;
        }

        /// <summary>
        /// Splits the input into consecutive 16-byte blocks and keeps the blocks that are not bad,
        /// in order. The final block may be shorter. Example: 40 bytes gives blocks of 16, 16 and
        /// 8, and each is tested.
        /// </summary>
        public static ByteList CleanBadSectorsInMemory(ByteList pBytesArray)
        {
            var result = new ByteList();
            var blockBytes = new ByteList();
            foreach (byte b in pBytesArray)
            {
                // A full block is tested only when the 17th byte arrives, before that byte starts
                // the next block.
                if (blockBytes.Count == 16)
                {
                    if (!BadSectorFiltering.IsBadSector(blockBytes))
                    {
                        result.Add(blockBytes);
                    }
                    blockBytes.Clear();
                }
                blockBytes.Add(b);
            }

            // Tests the trailing block, which holds between 1 and 16 bytes for non-empty input.
            if (!BadSectorFiltering.IsBadSector(blockBytes))
            {
                result.Add(blockBytes);
            }

            return result;
        }
    }
}
