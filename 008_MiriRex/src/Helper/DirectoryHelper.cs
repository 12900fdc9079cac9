using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace MiriRex.Helper {
    /// <summary>
    /// Static helpers for clearing, probing, copying and listing directory trees. Methods that
    /// catch an exception log it and rethrow it, except the write probe and the file listing, which
    /// swallow some failures.
    /// </summary>
    public static class DirectoryHelper {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        public static void FlushTemporaryDirectory() {
            FlushDirectory(AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData));
        }

        /// <summary>
        /// Reads the directory ACL, inherited rules included, and answers true only when at least
        /// one rule allows the full Write right and no rule denies it. Identities are not matched
        /// against the current user, so a deny rule for any account makes this return false.
        /// </summary>
        public static bool HasWritePermissionOnDir(string pDir) {
            bool writeAllow = false;
            bool writeDeny = false;

            DirectorySecurity directorySecurity = Directory.GetAccessControl(pDir);
            if (directorySecurity == null) return false;

            AuthorizationRuleCollection rules = directorySecurity.GetAccessRules(true, true, typeof (SecurityIdentifier));
            if (rules == null) return false;

            foreach (FileSystemAccessRule rule in rules) {
                // Only rules that carry every bit of FileSystemRights.Write count. A rule granting
                // just part of it, such as only CreateFiles, is skipped.
                if ((FileSystemRights.Write & rule.FileSystemRights) != FileSystemRights.Write) continue;

                if (rule.AccessControlType == AccessControlType.Allow) {
                    writeAllow = true;
                }
                else if (rule.AccessControlType == AccessControlType.Deny) {
                    writeDeny = true;
                }
            }

            return writeAllow && !writeDeny;
        }

        /// <summary>
        /// Probes by really creating, writing and deleting a file. Any exception gives false
        /// instead of being thrown.
        /// </summary>
        public static bool TestWritingAFile(string directory) {
            // The name is concatenated directly, so the directory must end with a path separator,
            // or the probe file lands beside it as a sibling named "<dir>test.txt".
            string file = directory + "test.txt";
            bool success = false;

            if (Directory.Exists(directory)) {
                try {
                    // CreateNew throws if a leftover test.txt already exists, so that case reports
                    // false even when the folder is writable.
                    using (FileStream fs = new FileStream(file, FileMode.CreateNew, FileAccess.Write)) {
                        fs.WriteByte(0xff);
                    }
                    if (File.Exists(file)) {
                        File.Delete(file);
                        success = true;
                    }
                }
                catch (Exception) {}
            }

            return success;
        }

        /// <summary>
        /// Empties the folder by deleting and recreating it, and creates it if it is missing. A
        /// null or empty path is logged and then ignored.
        /// </summary>
        private static void FlushDirectory(string pDir) {
            Log.Info("Flushing directory: " + pDir);

            try {
                if (string.IsNullOrEmpty(pDir)) return;
                if (Directory.Exists(pDir)) {
                    // Directory.Delete fails on read-only files, so every file beneath the folder
                    // is reset to Normal attributes first.
                    SetFileAttributesOfDirectory(pDir, FileAttributes.Normal);
                    Directory.Delete(pDir, true);
                    Directory.CreateDirectory(pDir);
                }
                else {
                    Directory.CreateDirectory(pDir);
                }
            }
            catch (Exception exc) {
                Log.Error(exc);
                throw;
            }
        }

        /// <summary>
        /// Applies one attribute set to every file in the tree. Directory attributes are left
        /// unchanged.
        /// </summary>
        private static void SetFileAttributesOfDirectory(string pDir, FileAttributes pAttribute) {
            if (string.IsNullOrEmpty(pDir)) return;

            foreach (string file in Directory.EnumerateFiles(pDir, "*.*", SearchOption.AllDirectories)) {
                if (!string.IsNullOrEmpty(file)) {
                    File.SetAttributes(file, pAttribute);
                }
            }
        }

        /// <summary>
        /// Copies one directory with all files and directories and subdirectories and all files and directories in them into another directory
        /// </summary>
        /// <param name="pDirCopySource">Directory that will be copied</param>
        /// <param name="pDirCopyTarget">Target of the directory that will be copied. pDirCopySource will be inserted into it!</param>
        /// <param name="pTakeSystemDate">Sets the current date as access, creation and write time of the copied files</param>
        /// <param name="pExcludedDirs">List of dirs that will be excluded during the copy process. Please give the full target path here as it is used from workingbrush!</param>
        /// <returns>List of copied files</returns>
        public static List<FileInfo> CopyDirectoryRecursive(string pDirCopySource, string pDirCopyTarget, bool pTakeSystemDate, List<string> pExcludedDirs, bool pLikeSearch, bool pCopyWithRootDir = true) {
            var listFileInfo  = new List<FileInfo>();
            try {
                Log.Info("trying to copy directory recursively");
                // Only the direct subfolders are listed here. The loop below copies each one
                // recursively, which handles the deeper levels.
                String[] directories = Directory.GetDirectories(pDirCopySource, "*.*", SearchOption.TopDirectoryOnly);
                List<string> includedDirectories = new List<string>();
                foreach (String dirToCopy in directories) {
                    // The paths are lowercased before they are copied, so target folder names come
                    // out lowercase. On a case-insensitive file system the sources still resolve.
                    string dirToCopyLower = dirToCopy.ToLower();
                    if (pExcludedDirs != null && pExcludedDirs.Count > 0) {
                        bool excluded = false;
                        foreach (string excludedDir in pExcludedDirs) {
                            // In like-search mode an exclusion matches any path that contains it
                            // as a substring. Otherwise the full path must be equal, ignoring
                            // case.
                            if (pLikeSearch) {
                                if (dirToCopyLower.Contains(excludedDir.ToLower())) {
                                    excluded = true;
                                }
                            }
                            else {
                                if (dirToCopyLower == excludedDir.ToLower()) {
                                    excluded = true;
                                }
                            }
                        }
                        if (!excluded) {
                            includedDirectories.Add(dirToCopyLower);
                        }
                    }
                    else {
                        includedDirectories.Add(dirToCopyLower);
                    }
                }
                pDirCopySource = pDirCopySource.Replace("/", "\\");
                pDirCopyTarget = pDirCopyTarget.Replace("/", "\\");
                StringBuilder newTarget = new StringBuilder();
                newTarget.Append(pDirCopyTarget);
                if (pCopyWithRootDir) {
                    // Appends the last segment of the source path, separator included. For
                    // example, source "C:\a\cfg" with target "D:\out" gives "D:\out\cfg". The
                    // target must not end in a separator, and a source without any backslash makes
                    // Substring(-1) throw.
                    newTarget.Append(pDirCopySource.Substring(pDirCopySource.LastIndexOf("\\", System.StringComparison.Ordinal)));
                }
                if (!Directory.Exists(newTarget.ToString())) {
                    Directory.CreateDirectory(newTarget.ToString());
                }
                foreach (string directoryToCopy in includedDirectories) {
                    string printCurrentDirToCopy = directoryToCopy;
                    // Strips a trailing backslash so that the nested call's LastIndexOf finds the
                    // folder name and not the final separator.
                    if (printCurrentDirToCopy.LastIndexOf("\\", System.StringComparison.Ordinal) == printCurrentDirToCopy.Length - 1) {
                        printCurrentDirToCopy = printCurrentDirToCopy.Substring(0, printCurrentDirToCopy.Length - 1);
                    }
                    // The nested call always uses the default pCopyWithRootDir = true, so each
                    // subfolder keeps its own name under the new target.
                    listFileInfo.AddRange(DirectoryHelper.CopyDirectoryRecursive(printCurrentDirToCopy, newTarget.ToString(), pTakeSystemDate, pExcludedDirs, pLikeSearch));
                }
                String[] filesToCopy = Directory.GetFiles(pDirCopySource);
                foreach (string fileToCopy in filesToCopy) {
                    StringBuilder filePath = new StringBuilder();
                    filePath.Append(newTarget);
                    // The file name is taken with its leading backslash, so it can be appended
                    // straight onto the target path.
                    filePath.Append(fileToCopy.Substring((fileToCopy.LastIndexOf("\\", System.StringComparison.Ordinal))));
                    // Existing target files are overwritten.
                    File.Copy(fileToCopy, filePath.ToString(), true);
                    if (pTakeSystemDate) {
                        File.SetLastAccessTime(filePath.ToString(), DateTime.Now);
                        File.SetCreationTime(filePath.ToString(), DateTime.Now);
                        File.SetLastWriteTime(filePath.ToString(), DateTime.Now);
                    }
                    FileInfo file = new FileInfo(filePath.ToString());
                    listFileInfo.Add(file);
                }
                return listFileInfo;
            }
            catch (Exception exc) {
                Log.Error("error while copying directory recurive", exc);
                throw;
            }
        }

        /// <summary>
        /// Copies one directory with all files and directories and subdirectories and all files and directories in them into another directory
        /// </summary>
        /// <param name="pDirCopySource">Directory that will be copied</param>
        /// <param name="pDirCopyTarget">Target of the directory that will be copied. pDirCopySource will be inserted into it!</param>
        /// <returns>List of copied files</returns>
        public static List<FileInfo> CopyDirectoryRecursive(string pDirCopySource, string pDirCopyTarget) {
            // Copies with the root folder name, no exclusions and the original timestamps.
            return CopyDirectoryRecursive(pDirCopySource, pDirCopyTarget, false, null, false);
        }

        /// <summary>
        /// Extracts the name of the directory out of the given string
        /// </summary>
        /// <param name="pDir">Directory as string. Can be something like "c:\folder\dir" then the command will return "dir" or if it is just relative like "dir" then it will just return "dir" too</param>
        public static string GetNameOfDirectoryFromFullPathAsString(string pDir) {
            // Splits only on backslashes. A path ending in a backslash returns an empty string,
            // and forward-slash paths come back whole.
            string[] seperatedDir = pDir.Split('\\');
            return seperatedDir[seperatedDir.Length - 1];
        }

        /// <summary>
        /// removes the given directory from the given path and just returns the relative path
        /// </summary>
        public static string MakePathRelativeTo(string pPath, string pRelativation) {
            string tempFile = pPath;
            // Removes every occurrence of pRelativation, not just a leading prefix, and the match
            // is case-sensitive.
            tempFile = tempFile.Replace(pRelativation, "");
            return tempFile;
        }

        /// <summary>
        /// list all files of the directory and of all its sub dirs
        /// </summary>
        public static Common_Journal.General.FileInfoList GetFilesFromDirectoryRecursive(string pDirectory) {
            Common_Journal.General.FileInfoList result = new Common_Journal.General.FileInfoList();
            if (!string.IsNullOrEmpty(pDirectory)) {
                foreach (string file in GetDirectoryFiles(pDirectory, "*.*", SearchOption.AllDirectories)) {
                    if (!string.IsNullOrEmpty(file)) {
                        FileInfo fileInfo = new FileInfo(file);
                        result.Add(fileInfo);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A lazy, recursive file listing that tolerates permission errors folder by folder.
        /// Directory.EnumerateFiles with AllDirectories would abort the whole walk on the first
        /// denied folder.
        /// </summary>
        private static IEnumerable<string> GetDirectoryFiles(string pRootPath, string pPattern, SearchOption pSearchOption) {
            IEnumerable<string> subDirectoryFiles = Enumerable.Empty<string>();

            // get subdirectories
            if (pSearchOption == SearchOption.AllDirectories) {
                try {
                    foreach (string subDirectory in Directory.EnumerateDirectories(pRootPath)) {
                        IEnumerable<string> newSubDirectoryFiles = GetDirectoryFiles(subDirectory, pPattern, pSearchOption);
                        if (newSubDirectoryFiles != null) {
                            // Concat is lazy, so file enumeration, and any exceptions it raises,
                            // happen only when the caller iterates. By then the catch blocks below
                            // no longer apply.
                            subDirectoryFiles = Enumerable.Concat(subDirectoryFiles, newSubDirectoryFiles);
                        }
                    }
                }
                catch (UnauthorizedAccessException) {
                    // hide the exception as we don't have permissions to the dir
                }
                catch (PathTooLongException) {
                    // hide the exception as the path is too long
                }
            }

            // handle the exception if we don't have permission to get the files
            try {
                subDirectoryFiles = Enumerable.Concat(subDirectoryFiles, Directory.EnumerateFiles(pRootPath, pPattern));
            }
            catch (UnauthorizedAccessException) {
                // hide the exception as we don't have permissions to the dir
            }

            return subDirectoryFiles;
        }
    }
}
