/*
 * File-system helpers for emptying folders and copying folder trees. Flushing deletes a folder
 * with all its contents and then creates it again empty, so anything inside is lost.
 * CopyDirectoryRecursive copies the source folder itself, not just its contents, into the target,
 * calls itself for each subfolder that passes the exclusion list, and collects a FileInfo for
 * every copied file. The path helpers work on plain strings and split only on backslashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Helper_Versioning.DataTypes.Helper
{
    public static class DirectoryHelper
    {
        public static void FlushTemporaryDirectory()
        {
            // If the config key is missing the path is null, so creating the folder throws
            // ArgumentNullException, which FlushDirectory rethrows.
            string tempDir = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);
            FlushDirectory(tempDir);
        }

        private static void FlushDirectory(string pDir)
        {
            try
            {
                if(Directory.Exists(pDir))
                {
                    // Deletes recursively and then recreates the folder, so it exists but is empty
                    // afterwards.
                    Directory.Delete(pDir, true);
                    Directory.CreateDirectory(pDir);
                }
                else
                {
                    Directory.CreateDirectory(pDir);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        public static List<FileInfo> CopyDirectoryRecursive(string pDirCopySource, string pDirCopyTarget,
            bool pTakeSystemDate, List<string> pExcludedDirs, bool pLikeSearch)
        {
            List<FileInfo> copiedFiles = new List<FileInfo>();
            string[] dirsToCopy = Directory.GetDirectories(pDirCopySource);
            List<string> dirsToCopyFinal = new List<string>();
            foreach(string dirToCopy in dirsToCopy)
            {
                // Subfolder paths are lower-cased only for comparison; the original path is used for the
                // recursive copy. Excluded names are compared case-insensitively against the full
                // path.
                string pTest = dirToCopy.ToLower();
                // Only folders are checked for exclusion. With pLikeSearch an entry matches
                // anywhere in the path, so bin also excludes a folder named binaries. Without it,
                // an entry must equal the whole lower-cased path.
                if(pExcludedDirs != null && pExcludedDirs.Count > 0)
                {
                    bool isExcluded = false;
                    foreach(string excludedDir in pExcludedDirs)
                    {
                        if(pLikeSearch)
                        {
                            if(pTest.Contains(excludedDir.ToLower()))
                            {
                                isExcluded = true;
                            }
                        }
                        else
                        {
                            if(pTest == excludedDir.ToLower())
                            {
                                isExcluded = true;
                            }
                        }
                    }
                    if(!isExcluded)
                    {
                        dirsToCopyFinal.Add(dirToCopy);
                    }
                }
                else
                {
                    dirsToCopyFinal.Add(dirToCopy);
                }
            }
            // Slashes are normalized only here, after the subfolders were listed, because the
            // target name is cut at the last backslash.
            pDirCopySource = pDirCopySource.Replace("/", "\\");
            pDirCopyTarget = pDirCopyTarget.Replace("/", "\\");

            StringBuilder tmpTargetDir = new StringBuilder();
            tmpTargetDir.Append(pDirCopyTarget);
            // Appends the last segment of the source together with its leading backslash: source
            // C:\a\src and target D:\out give D:\out\src. The source must not end in a backslash,
            // or the segment is just the separator and the files land directly in the target.
            tmpTargetDir.Append(pDirCopySource.Substring(pDirCopySource.LastIndexOf("\\",
                StringComparison.Ordinal)));

            if(!Directory.Exists(tmpTargetDir.ToString()))
            {
                Directory.CreateDirectory(tmpTargetDir.ToString());
            }

            // Each subfolder is copied into the folder just created, with the same options and
            // exclusion list, so exclusions apply at every depth. Files from subfolders enter the
            // result before this folder's own files.
            foreach(string cDir in dirsToCopyFinal)
            {
                string tmpDir = cDir;
                // Trims one trailing backslash so that the recursive call takes the folder name,
                // not an empty segment, as its last part.
                if(tmpDir.LastIndexOf("\\", StringComparison.Ordinal) == tmpDir.Length - 1)
                {
                    tmpDir = tmpDir.Substring(0, tmpDir.Length - 1);
                }
                copiedFiles.AddRange(CopyDirectoryRecursive(tmpDir,
                    tmpTargetDir.ToString(), pTakeSystemDate, pExcludedDirs, pLikeSearch));
            }

            string[] filesToCopy = Directory.GetFiles(pDirCopySource);
            foreach(string fileToCopy in filesToCopy)
            {
                StringBuilder newFile = new StringBuilder();
                newFile.Append(tmpTargetDir);
                newFile.Append(fileToCopy.Substring(fileToCopy.LastIndexOf("\\",
                    StringComparison.Ordinal)));
                // Overwrites any file of the same name already in the target.
                File.Copy(fileToCopy, newFile.ToString(), true);

                // With pTakeSystemDate, every copied file gets the current time as its access,
                // creation and write time.
                if(pTakeSystemDate)
                {
                    File.SetLastAccessTime(newFile.ToString(), DateTime.Now);
                    File.SetCreationTime(newFile.ToString(), DateTime.Now);
                    File.SetLastWriteTime(newFile.ToString(), DateTime.Now);
                }
                FileInfo copiedFile = new FileInfo(newFile.ToString());
                copiedFiles.Add(copiedFile);
            }

            return copiedFiles;
        }

        /// <summary>
        /// Copies with no exclusions and without resetting file times, and discards the list of
        /// copied files.
        /// </summary>
        public static void CopyDirectoryRecursive(string pDirCopySource, string pDirCopyTarget)
        {
            CopyDirectoryRecursive(pDirCopySource, pDirCopyTarget, false, null, false);
        }

        /// <summary>
        /// Returns the text after the last backslash: C:\a\b gives b, and a trailing backslash
        /// gives an empty string. Forward slashes are not treated as separators.
        /// </summary>
        public static string GetNameOfDirectoryFromFullPathAsString(string pDir)
        {
            string[] dir = pDir.Split('\\');
            return dir[dir.Length - 1];
        }

        /// <summary>
        /// Makes a relative path from a Full Path, i.g.: 
        /// C:/asdf/asdf/asdf --> strip C:/asdf --> ./asdf/asdf/asdf
        /// </summary>
        /// <param name="pPath"></param>
        /// <param name="pRelativation">The Part you want to strip away. Be sure it is a part of the pPath</param>
        /// <returns></returns>
        public static string MakePathRelativeTo(string pPath, string pRelativation)
        {
            // String.Replace removes every occurrence, not only a leading one, and keeps the
            // separator that follows: C:\base\x minus C:\base gives \x. An empty pRelativation
            // makes Replace throw ArgumentException.
            return pPath.Replace(pRelativation, "");
        }


        /// <summary>
        /// Flushes or Creates the passed Directory
        /// </summary>
        /// <param name="pDirectoryAsString">Full Directory as String</param>
        public static void FlushOrCreateDirectory(string pDirectoryAsString)
        {
            // A null or empty path makes Directory.Exists return false, and CreateDirectory then
            // throws.
            if(Directory.Exists(pDirectoryAsString))
            {
                //directory exists --> flush it
                Directory.Delete(pDirectoryAsString, true);
            }
            //recreate directory
            Directory.CreateDirectory(pDirectoryAsString);
        }

        /// <summary>
        /// Use consciously. this comes in handy if you want to consider Files with Holes in the Directory Structure
        /// </summary>
        /// <param name="pDir"></param>
        public static List<FileInfo> GetAllFilesRecursive(string pDir)
        {
            // A null, empty or missing folder yields an empty list rather than an exception.
            // Otherwise AllDirectories collects the matching files of subfolders at every depth.
            List<FileInfo> result = new List<FileInfo>();
            if(string.IsNullOrEmpty(pDir))
            {
                return result;
            }
            if(!Directory.Exists(pDir))
            {
                return result;
            }
            foreach(string file in Directory.EnumerateFiles(pDir, "*.*", SearchOption.AllDirectories))
            {
                result.Add(new FileInfo(file));
            }
            return result;
        }        
    }
}
