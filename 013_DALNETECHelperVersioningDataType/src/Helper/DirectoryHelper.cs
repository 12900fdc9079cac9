/*
 * File system helpers that empty or recreate directories, mirror a directory tree into another
 * directory, and split paths as strings. Paths are handled as backslash-separated strings:
 * CopyDirectoryRecursive turns forward slashes into backslashes and builds target paths by
 * concatenation, and the string helpers split on backslashes. The temporary directory comes from
 * AppConfigHelper.ReadDirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DALNETEC_Helper_Versioning.DataTypes.Helper
{
    /// <summary>
    /// Selects which app setting AppConfigHelper.ReadDirectory reads.
    /// </summary>
    public enum DirectoryType
    {
        ApplicationData,
        TemporaryData,
        ECRData
    }

    public static class DirectoryHelper
    {
        public static void FlushTemporaryDirectory()
        {
            // A missing Dir_TemporaryData key gives null, and CreateDirectory then throws
            // ArgumentNullException.
            string tmpDir = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);
            FlushDirectory(tmpDir);
        }

        private static void FlushDirectory(string pDir)
        {
            try
            {
                if (Directory.Exists(pDir))
                {
                    // Deleting recursively and then recreating leaves an empty directory at the
                    // same path.
                    Directory.Delete(pDir, true);
                    Directory.CreateDirectory(pDir);
                }
                else
                {
                    Directory.CreateDirectory(pDir);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies pDirCopySource into pDirCopyTarget as a new folder named after its last segment,
        /// and returns the FileInfo of every copied file. In each directory, files from
        /// subdirectories come before that directory's own files. Exclusion applies to
        /// subdirectories only, never to the files of the directory being copied.
        /// </summary>
        public static List<FileInfo> CopyDirectoryRecursive(string pDirCopySource, string pDirCopyTarget, bool pTakeSystemDate, List<string> pExcludedDirs, bool pLikeSearch)
        {
            List<FileInfo> ret = new List<FileInfo>();

            try
            {
                var allDirs = Directory.GetDirectories(pDirCopySource);
                var filteredDirs = new List<string>();
                foreach (string dir in allDirs)
                {
                    // Each excluded entry is compared, ignoring case, against the full path
                    // returned by GetDirectories: for exact equality when pLikeSearch is false, as
                    // a substring when it is true. A substring found in a parent folder name
                    // excludes every subdirectory, e.g. bin when copying C:\bin\app.
                    var lowerCaseCheckDir = dir.ToLower();
                    if (pExcludedDirs != null && pExcludedDirs.Count > 0)
                    {
                        bool isExcluded = false;
                        foreach (var excludedPath in pExcludedDirs)
                        {
                            if (pLikeSearch)
                            {
                                if (lowerCaseCheckDir.Contains(excludedPath.ToLower()))
                                {
                                    isExcluded = true;
                                }
                            }
                            else
                            {
                                if (lowerCaseCheckDir == excludedPath.ToLower())
                                {
                                    isExcluded = true;
                                }
                            }
                        }

                        if (!isExcluded)
                        {
                            // The original path is stored; only the check uses lower case.
                            filteredDirs.Add(dir);
                        }
                    }
                    else
                    {
                        filteredDirs.Add(dir);
                    }
                }

                pDirCopySource = pDirCopySource.Replace("/", "\\");
                pDirCopyTarget = pDirCopyTarget.Replace("/", "\\");

                StringBuilder sbTarget = new StringBuilder();
                sbTarget.Append(pDirCopyTarget);
                // Appends the source's last segment with its leading backslash, e.g. source
                // C:\src\app and target D:\out give D:\out\app. The source must contain a
                // backslash, and a target that ends in one yields a doubled separator.
                sbTarget.Append(pDirCopySource.Substring(pDirCopySource.LastIndexOf("\\", StringComparison.Ordinal)));

                if (!Directory.Exists(sbTarget.ToString()))
                {
                    Directory.CreateDirectory(sbTarget.ToString());
                }

                foreach (var dir in filteredDirs)
                {
                    string dirAsString = dir;
                    // Strips one trailing backslash so that the recursive call's last-segment
                    // lookup finds the folder name.
                    if (dirAsString.LastIndexOf("\\", StringComparison.Ordinal) == (dirAsString.Length - 1))
                        dirAsString = dirAsString.Substring(0, dirAsString.Length - 1);

                    // Each subdirectory is placed inside the new target folder, so the nesting of
                    // the source is reproduced.
                    ret.AddRange(CopyDirectoryRecursive(dirAsString, sbTarget.ToString(), pTakeSystemDate, pExcludedDirs, pLikeSearch));
                }

                var files = Directory.GetFiles(pDirCopySource);
                foreach (var file in files)
                {
                    StringBuilder sbFileCopyPath = new StringBuilder();
                    sbFileCopyPath.Append(sbTarget);
                    sbFileCopyPath.Append(file.Substring(file.LastIndexOf("\\", StringComparison.Ordinal)));

                    File.Copy(file, sbFileCopyPath.ToString(), true);

                    // Stamps the access, creation and write times with the current time.
                    if (pTakeSystemDate)
                    {
                        File.SetLastAccessTime(sbFileCopyPath.ToString(), DateTime.Now);
                        File.SetCreationTime(sbFileCopyPath.ToString(), DateTime.Now);
                        File.SetLastWriteTime(sbFileCopyPath.ToString(), DateTime.Now);
                    }

                    FileInfo newFile = new FileInfo(sbFileCopyPath.ToString());
                    ret.Add(newFile);
                }

                return ret;

            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void CopyDirectoryRecursive(string pDirCopySource, string pDirCopyTarget)
        {
            CopyDirectoryRecursive(pDirCopySource, pDirCopyTarget, false, null, false);
        }

        public static string GetNameOfDirectoryFromFullPathAsString(string pDir)
        {
            // Takes the text after the last backslash, e.g. C:\a\b gives b; a trailing backslash
            // gives an empty string, and a path without backslashes is returned whole.
            var parts = pDir.Split('\\');
            var length = parts.Length;
            return parts[length - 1];
        }

        public static string MakePathRelativeTo(string pPath, string pRelativation)
        {
            // Removes every occurrence of pRelativation, not only a leading one, e.g. C:\x\y
            // relative to C:\x gives \y with its leading backslash kept.
            return pPath.Replace(pRelativation, "");
        }

        public static void FlushOrCreateDirectory(string pDirectoryAsString)
        {
            if (Directory.Exists(pDirectoryAsString))
            {
                Directory.Delete(pDirectoryAsString, true);
            }

            Directory.CreateDirectory(pDirectoryAsString);
        }

        public static List<FileInfo> GetFilesFromDirectoryRecursive(string pDir)
        {
            List<FileInfo> ret = new List<FileInfo>();

            if (string.IsNullOrEmpty(pDir))
                return ret;

            if (!Directory.Exists(pDir))
                return ret;

            // Lists only the files directly inside pDir, without searching subdirectories; a null,
            // empty or missing directory gives an empty list.
            foreach (var file in Directory.GetFiles(pDir))
            {
                ret.Add(new FileInfo(file));
            }

            return ret;
        }
    }
}
