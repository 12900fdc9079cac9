/*
 * Locates, merges, appends to and deletes files on a drive. GetJournalFilesFromTSE combines EJALL_
 * files from the drive root with .EJ files found anywhere under ECR120. GetAllFiles gathers files
 * recursively by several name patterns, and GetAllIndividualFiles filters out Swissbit TSE files.
 * The delete helpers return the files they actually removed, and pIgnoreErrors decides whether a
 * failing file is skipped or its exception rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.JournalModels.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper
{
    public static class FileHelper
    {
        /// <summary>
        /// True only when at least one EJALL or ECR120 journal file is found.
        /// </summary>
        public static bool AnyJournalFilesExists(string pDriveLetter)
        {
            FileInfoList journalFiles = GetJournalFilesFromTSE(pDriveLetter);
            if (journalFiles != null && journalFiles.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for an empty drive letter and otherwise a list that may be empty. EJALL
        /// files come first in it, followed by ECR120 files.
        /// </summary>
        public static FileInfoList GetJournalFilesFromTSE(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter))
            {
                return null;
            }
            FileInfoList result = new FileInfoList();

            FileInfoList sam4sJournalFiles = GetSam4SFiles(pDriveLetter);
            if (sam4sJournalFiles != null)
            {
                result.AddRange(sam4sJournalFiles);
            }

            FileInfoList samposJournalFiles = GetSamposFiles(pDriveLetter);
            if (samposJournalFiles != null)
            {
                result.AddRange(samposJournalFiles);
            }

            return result;
        }

        /// <summary>
        /// Searches all subfolders for *.EJ. The drive letter is joined to "ECR120" directly, so it
        /// must end with a path separator.
        /// </summary>
        public static FileInfoList GetSamposFiles(string pDriveLetter)
        {
            FileInfoList result = new FileInfoList();
            if (!Directory.Exists(pDriveLetter + "ECR120"))
            {
                return result;
            }
            string[] foundJournalFiles = Directory.GetFiles(pDriveLetter + @"ECR120\", "*.EJ", SearchOption.AllDirectories);
            foreach (var foundJournalFile in foundJournalFiles)
            {
                if (foundJournalFile != null)
                {
                    result.Add(new FileInfo(foundJournalFile)); 
                }
            }
            return result;
        }

        /// <summary>
        /// Looks only at the top level of the drive, not its subfolders. Directory.GetFiles throws
        /// if the path does not exist.
        /// </summary>
        public static FileInfoList GetSam4SFiles(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter))
            {
                throw new ArgumentException();
            }
            FileInfoList result = new FileInfoList();
            string[] fileNames = Directory.GetFiles(pDriveLetter, "EJALL_*.*");
            foreach (string file in fileNames)
            {
                result.Add(new FileInfo(file));
            }
            return result;
        }

        /// <summary>
        /// Reads the whole second file into memory, appends it to the first, then deletes it. Both
        /// files must exist.
        /// </summary>
        public static void CombineFiles(string pMainFile, string pFileToCombine)
        {
            if (string.IsNullOrEmpty(pMainFile))
            {
                throw new ArgumentNullException();
            }
            if (!File.Exists(pMainFile))
            {
                throw new ArgumentException("MainFile does not exist");
            }
            if (string.IsNullOrEmpty(pFileToCombine))
            {
                throw new ArgumentNullException();
            }
            if (!File.Exists(pFileToCombine))
            {
                throw new ArgumentException("FileToCombine does not exist");
            }
            //Append second file to end of first
            using (var outputStream = File.Open(pMainFile, FileMode.Append))
            {
                using (var inputStream = File.Open(pFileToCombine, FileMode.Open))
                {
                    var inputBytes = new byte[inputStream.Length];
                    int offset = 0;
                    int read;
                    // Read may return fewer bytes than asked, so the loop continues until the
                    // buffer is full or the stream ends. Only the bytes actually read are written.
                    while (offset < inputBytes.Length && (read = inputStream.Read(inputBytes, offset, inputBytes.Length - offset)) > 0)
                    {
                        offset += read;
                    }
                    outputStream.Write(inputBytes, 0, offset);

                }
            }
            // Runs only after both streams are closed. If anything above throws, the second file
            // is kept.
            File.Delete(pFileToCombine);
        }

        public static void AppendBytesToFile(string pFileName, JournalModels.General.OriginInfo.ByteList pBytes)
        {
            AppendBytesToFile(pFileName, pBytes.ToArray());
        }

        /// <summary>
        /// A null byte array is a no-op. FileMode.Append creates the file if it is missing.
        /// </summary>
        public static void AppendBytesToFile(string pFileName, byte[] pBytes)
        {
            if (string.IsNullOrEmpty(pFileName))
            {
                throw new ArgumentNullException();
            }
            if (pBytes == null)
            {
                return;
            }

            using (var outputStream = new FileStream(pFileName, FileMode.Append))
            {
                outputStream.Write(pBytes, 0, pBytes.Length);
            }
        }

        /// <summary>
        /// Patterns overlap, since "*.d*" also matches "*.dat". When a pattern's search throws, the
        /// error is printed and only that pattern is skipped.
        /// </summary>
        public static FileInfoList GetAllFiles(string pDriveLetter, bool pB)
        {
            FileInfoList files = new FileInfoList();
            try
            {
                List<string> filters = new List<string>();
                filters.Add("*.dat");
                filters.Add("*.ej");
                filters.Add("*.d*");
                filters.Add("EJALL*");

                foreach (var filter in filters)
                {
                    List<string> foundFiles = new List<string>();
                    try
                    {
                        foreach (string s in Directory.GetFiles(pDriveLetter, filter, SearchOption.AllDirectories))
                        {
                            foundFiles.Add(s);
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        continue;
                    }
                    foreach (string foundFile in foundFiles)
                    {
                        FileInfo fileInfo = new FileInfo(foundFile);
                        // A file matched by several patterns is skipped when the list already
                        // reports containing it.
                        if (files.Contains(fileInfo))
                        {
                            continue;
                        }
                        files.Add(fileInfo);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return files;
            }
            return files;
        }

        /// <summary>
        /// Any exception makes this return null instead of a list, so callers must handle both null
        /// and an empty list.
        /// </summary>
        public static FileInfoList GetAllIndividualFiles(string pDriveLetter, bool pB)
        {
            try
            {
                FileInfoList files = GetAllFiles(pDriveLetter, pB);
                FileInfoList result = new FileInfoList();
                if (files == null)
                {
                    return result;
                }
                foreach (FileInfo file in files)
                {
                    if (file == null)
                    {
                        continue;
                    }
                    if (!JournalFileDeterminationHelper.IsSwissbitTSEFile(file))
                    {
                        result.Add(file);
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Only errors for a single file are subject to pIgnoreErrors. An exception from
        /// Directory.GetFiles itself always propagates.
        /// </summary>
        public static FileInfoList GetZeroByteFiles(string pDriveLetter, bool pIgnoreErrors = false)
        {
            FileInfoList files = new FileInfoList();

            foreach (string filename in Directory.GetFiles(pDriveLetter, "*.*", SearchOption.AllDirectories))
            {
                try
                {
                    FileInfo file = new FileInfo(filename);
                    if (file.Length == 0)
                    {
                        try
                        {
                            files.Add(file);
                        }
                        catch (Exception)
                        {
                            if (pIgnoreErrors) continue;
                            throw;
                        }
                    }
                }
                catch (Exception)
                {
                    if (pIgnoreErrors) continue;
                    throw;
                }
            }
            return files;
        }

        /// <summary>
        /// Deletes the zero-length entries of the given list and returns only those it deleted.
        /// Reading Length or deleting can throw, and pIgnoreErrors then decides whether to skip the
        /// file or rethrow.
        /// </summary>
        public static FileInfoList DeleteZeroByteFiles(FileInfoList pFileList, bool pIgnoreErrors = false)
        {
            FileInfoList files = new FileInfoList();
            if (pFileList != null)
            {
                foreach (FileInfo file in pFileList)
                {
                    try
                    {
                        if (file == null)
                        {
                            continue;
                        }
                        if (file.Length == 0)
                        {
                            try
                            {
                                file.Delete();
                                files.Add(file);
                            }
                            catch (Exception)
                            {
                                if (pIgnoreErrors) continue;
                                throw;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        if (pIgnoreErrors) continue;
                        throw;
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Deletes every non-null entry. When pIgnoreErrors is false, the first failure throws, and
        /// the files already deleted are not returned.
        /// </summary>
        public static FileInfoList DeleteFiles(FileInfoList pFileToDelete, bool pIgnoreErrors)
        {
            FileInfoList files = new FileInfoList();
            if (pFileToDelete != null)
            {
                foreach (FileInfo file in pFileToDelete)
                {
                    try
                    {
                        if (file == null)
                        {
                            continue;
                        }
                        try
                        {
                            file.Delete();
                            files.Add(file);
                        }
                        catch (Exception)
                        {
                            if (pIgnoreErrors) continue;
                            throw;
                        }
                    }
                    catch (Exception)
                    {
                        if (pIgnoreErrors) continue;
                        throw;
                    }
                }
            }
            return files;
        }
    }
}
