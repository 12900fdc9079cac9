/*
 * Scans a directory tree for cash register journal exports and describes each one it finds. Every
 * directory, the root and all nested ones, is classified on its own by the first manufacturer test
 * that its top-level files pass. Directories that match no test are left out, while a parent and
 * its child can both be listed. Search then fills each entry's file list, reads model, serial and
 * firmware from manufacturer-specific side files, gives all but Swissbit entries a caption plus
 * their external security files, and returns the entries with the root first.
 */
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Helper;
using Common_Journal.JournalModels.General;
using Helper_Versioning.DataTypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MetadataInterpreteHelper = Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.MetadataInterpreteHelper;

namespace Common_Journal.Helper.JournalFileSearcher
{
    /// <summary>
    /// One detected journal directory. GetECRDirectoryInfoFromDir sets Manufacturer and RootDir,
    /// and Search fills Files, Name and the device fields afterwards.
    /// </summary>
    public class ECRDirectoryInfo
    {
        public List<FileInfo> Files { get; set; }

        public DirectoryInfo RootDir { get; set; }

        public ECRModel ECRModel { get; set; }

        public Manufacturer Manufacturer { get; set; }

        public SoftwareVersionNumber Firmware { get; set; }

        public string Serial { get; set; }

        public long TotalFileSizeByte
        {
            get
            {
                long ret = 0;
                // FileInfo.Length reads the file system, so a listed file that no longer exists
                // throws FileNotFoundException; null entries add nothing.
                if (Files != null)
                {
                    // Summarize all sizes..
                    foreach (var fi in Files)
                    {
                        if (fi == null) { continue; }
                        ret += fi.Length;
                    }
                }

                return ret;
            }
        }

        public string Name { get; set; }

        public override string ToString()
        {
            // Search sets Name only for entries that are not Swissbit, so Swissbit entries show
            // their full path.
            if (string.IsNullOrEmpty(Name) == false) { return Name; }

            return RootDir.FullName;
        }
    }

    public class ECRDirectoryInfoList : List<ECRDirectoryInfo>
    {
        public bool ContainsRootDir(string pRoot)
        {
            foreach (ECRDirectoryInfo currentECDirForm in this)
            {
                if (currentECDirForm == null || currentECDirForm.RootDir == null) { continue; }

                // Exact, case-sensitive comparison with FullName, so a different casing or a
                // trailing separator in pRoot does not match.
                if (currentECDirForm.RootDir.FullName == pRoot) { return true; }
            }

            return false;
        }
    }

    public static class JournalFileDirectorySearcherHelper
    {
        public static ECRDirectoryInfoList Search(string pDir)
        {
            ECRDirectoryInfoList retECRDirs = new ECRDirectoryInfoList();
            // A null, empty or nonexistent path returns an empty list instead of throwing.
            if (string.IsNullOrEmpty(pDir) || !Directory.Exists(pDir)) { return retECRDirs; }

            IEnumerable<ECRDirectoryInfo> ecOrderList = GetECRDirsByRootDir(pDir);

            if (ecOrderList != null)
            {
                foreach (var currentECRDir in ecOrderList)
                {
                    if (currentECRDir == null) { continue; }

                    // Set Files..
                    currentECRDir.Files = GetJournalFilesFromDir(currentECRDir);

                    if (currentECRDir.Manufacturer == Manufacturer.Sampos)
                    {
                        // The INI file must sit directly in RootDir; without it the entry keeps
                        // its default model, firmware and serial.
                        string initFile = currentECRDir.RootDir.FullName + "\\INITFILE.INI";
                        if (File.Exists(initFile) == true)
                        {
                            var ret = Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.InitFileInterpreter.ECRInitFileInterpreter.ParseInitFile(initFile);

                            currentECRDir.ECRModel = ret.ECRModel;
                            currentECRDir.Firmware = ret.FirmwareVersion;
                            currentECRDir.Serial = ret.Serial;
                        }
                    }
                    else if (currentECRDir.Manufacturer == Manufacturer.Sam4s)
                    {
                        if (currentECRDir.Files != null)
                        {
                            if (currentECRDir.Files.Count > 0)
                            {
                                // Only the first listed file is examined. Its position follows
                                // Directory.GetFiles order, and for a directory with DSFinVK data
                                // the list holds every file there, not just journals.
                                System.IO.FileInfo fi = currentECRDir.Files[0];

                                if (JournalFileDeterminationHelper.IsEJFile(fi, false) == true)
                                {
                                    // Get Model..
                                    currentECRDir.ECRModel = EjAllModellFetcher.ObsoleteFetchFromConnectionString(currentECRDir.Files[0]);

                                    // Serial and version come from fixed text files beside the
                                    // journal. MODEL.txt is read only when the journal itself did
                                    // not reveal the model.
                                    string serialFile = currentECRDir.RootDir.FullName + "\\SERIAL.txt";
                                    currentECRDir.Serial = MetadataInterpreteHelper.Sam4SMetadataInterpreterHelper.ParseSerial(serialFile);

                                    string versionFile = currentECRDir.RootDir.FullName + "\\VERSION.txt";
                                    currentECRDir.Firmware = MetadataInterpreteHelper.Sam4SMetadataInterpreterHelper.ParseVersion(versionFile);

                                    if (currentECRDir.ECRModel == ECRModel.Unknown)
                                    {
                                        string modelFile = currentECRDir.RootDir.FullName + "\\MODEL.txt";
                                        currentECRDir.ECRModel = MetadataInterpreteHelper.Sam4SMetadataInterpreterHelper.ParseModel(modelFile);
                                    }
                                }
                                else if (JournalFileDeterminationHelper.IsSam4POSJournal(fi) == true)
                                {
                                    currentECRDir.ECRModel = ECRModel.Sam4POS;
                                }
                            }
                        }
                    }
                    else if (currentECRDir.Manufacturer == Manufacturer.Syvevel)
                    {
                        currentECRDir.Manufacturer = Manufacturer.Syvevel;
                        // These entries have no side files to read, so the model is fixed.
                        currentECRDir.ECRModel = ECRModel.MDPOS;
                    }

                    // Swissbit entries get no caption and no external security files, so their
                    // Files stay exactly as GetJournalFilesFromDir returned them.
                    if (currentECRDir.Manufacturer != Manufacturer.Swissbit)
                    {
                        currentECRDir.Name = GetCaptionFromRootDir(currentECRDir.RootDir);

                        if (currentECRDir.Files == null) { currentECRDir.Files = new List<FileInfo>(); }
                        // Appended after the journal files found above; only the directory's top
                        // level is searched.
                        var extJournalFiles = SearchExternalSecurityFiles(currentECRDir.RootDir);

                        if (extJournalFiles != null) { currentECRDir.Files.AddRange(extJournalFiles); }
                    }

                    retECRDirs.Add(currentECRDir);
                }
            }

            return retECRDirs;
        }

        static List<FileInfo> SearchExternalSecurityFiles(DirectoryInfo pDirToSearch)
        {
            // Collects the directory's top-level files that IsExternalSecurityFile accepts; a null
            // directory gives an empty list.
            List<FileInfo> retExtTSEFiles = new List<FileInfo>();

            if (pDirToSearch == null) { return retExtTSEFiles; }

            foreach(var currentFile in pDirToSearch.GetFiles())
            {
                if (JournalFileDeterminationHelper.IsExternalSecurityFile(currentFile) == true) { retExtTSEFiles.Add(currentFile); }
            }

            return retExtTSEFiles;
        }

        static List<FileInfo> GetJournalFilesFromDir(ECRDirectoryInfo pNfo)
        {
            List<FileInfo> retJournalFiles = new List<FileInfo>();
            if (pNfo == null || pNfo.RootDir == null) { return retJournalFiles; }

            string[] foundFiles = Directory.GetFiles(pNfo.RootDir.FullName);
            List<FileInfo> files = new FileInfoList();
            foreach (string path in foundFiles)
            {
                files.Add(new FileInfo(path));
            }

            // Once any file is recognised as DSFinVK, the whole directory listing is returned,
            // including files that no journal test accepts. Otherwise only the files that
            // IsAnyJournalFile accepts are kept.
            foreach (var currentFile in files)
            {
                if (JournalFileDeterminationHelper.IsDSFinVK(currentFile) == true)
                {
                    return files;
                }
                else if (JournalFileDeterminationHelper.IsAnyJournalFile(currentFile) == true)
                {
                    retJournalFiles.Add(currentFile);
                }
            }

            return retJournalFiles;
        }

        static IEnumerable<ECRDirectoryInfo> GetECRDirsByRootDir(string pDir)
        {
            List<ECRDirectoryInfo> ecRetDir = new List<ECRDirectoryInfo>();
            if (string.IsNullOrEmpty(pDir) || !Directory.Exists(pDir)) { return ecRetDir; }

            // The root is tested before its subfolders, so a matching root is always first in the
            // result.
            ECRDirectoryInfo ecrRootDir = GetECRDirectoryInfoFromDir(pDir);
            if (ecrRootDir != null)
            {
                ecRetDir.Add(ecrRootDir);
            }

            // AllDirectories descends every nesting level. If a subfolder cannot be read,
            // GetDirectories throws and the whole search fails with it.
            string[] subDirs = Directory.GetDirectories(pDir, "*.*", SearchOption.AllDirectories);
            foreach (string currentSubDir in subDirs)
            {
                if (string.IsNullOrEmpty(currentSubDir)) { continue; }

                ECRDirectoryInfo ecrDir = GetECRDirectoryInfoFromDir(currentSubDir);
                if (ecrDir != null)
                {
                    ecRetDir.Add(ecrDir);
                }
            }

            return ecRetDir;
        }

        /// <summary>
        /// Tests run in a fixed order and the first match wins. A directory holding both EJ files
        /// and an INITFILE is therefore treated as Sam4s, and DSFinVK is chosen only when no
        /// device-specific test matches. Returns null when no test matches.
        /// </summary>
        static ECRDirectoryInfo GetECRDirectoryInfoFromDir(string pSubDir)
        {
            if (IsSam4SDir(pSubDir) == true)
            {
                return new ECRDirectoryInfo() { Manufacturer = Manufacturer.Sam4s, RootDir = new DirectoryInfo(pSubDir) };
            }
            else if (IsSamposDir(pSubDir) == true)
            {
                return new ECRDirectoryInfo() { Manufacturer = Manufacturer.Sampos, RootDir = new DirectoryInfo(pSubDir) };
            }
            else if (IsMDPOSDir(pSubDir) == true)
            {
                return new ECRDirectoryInfo() { Manufacturer = Manufacturer.Syvevel, RootDir = new DirectoryInfo(pSubDir) };
            }
            else if (IsSwissbitRawDir(pSubDir) == true)
            {
                return new ECRDirectoryInfo() { Manufacturer = Manufacturer.Swissbit, RootDir = new DirectoryInfo(pSubDir) };
            }
            else if (IsDSFinVKDir(pSubDir) == true)
            {
                return new ECRDirectoryInfo() { Manufacturer = Manufacturer.FinancialAuthorities, RootDir = new DirectoryInfo(pSubDir) };
            }

            return null;
        }

        static bool IsDSFinVKDir(string pSubDir)
        {
            if (string.IsNullOrEmpty(pSubDir)) { return false; }
            // Like the other directory tests, this looks only at the directory's own files and
            // stops at the first file the helper accepts.
            string[] subDirFiles = Directory.GetFiles(pSubDir);

            foreach (string currentFileStr in subDirFiles)
            {
                if (JournalFileDeterminationHelper.IsDSFinVK(new FileInfo(currentFileStr)) == true) { return true; }
            }

            return false;
        }

        static bool IsSwissbitRawDir(string pSubDir)
        {
            if (string.IsNullOrEmpty(pSubDir)) { return false; }
            string[] subDirFiles = Directory.GetFiles(pSubDir);

            foreach (string currentFileStr in subDirFiles)
            {
                if (JournalFileDeterminationHelper.IsSwissbitTSEFile(new FileInfo(currentFileStr)) == true) { return true; }
            }

            return false;
        }

        static bool IsSam4POSDir(string pSubDir)
        {
            if (string.IsNullOrEmpty(pSubDir)) { return false; }
            string[] subDirFiles = Directory.GetFiles(pSubDir);

            foreach (string currentFileStr in subDirFiles)
            {
                if (JournalFileDeterminationHelper.IsSam4POSJournal(new FileInfo(currentFileStr)) == true) { return true; }
            }

            return false;
        }

        static bool IsMDPOSDir(string pSubDir)
        {
            if (string.IsNullOrEmpty(pSubDir)) { return false; }
            string[] subDirFiles = Directory.GetFiles(pSubDir);

            foreach (string currentFileStr in subDirFiles)
            {
                if (JournalFileDeterminationHelper.IsMDStandardJournalFile(new FileInfo(currentFileStr)) == true) { return true; }
            }

            return false;
        }

        static bool IsSam4SDir(string pSubDir)
        {
            if (string.IsNullOrEmpty(pSubDir) || !Directory.Exists(pSubDir)) { return false; }
            string[] subDirFiles = Directory.GetFiles(pSubDir);

            foreach (string currentFileStr in subDirFiles)
            {
                // IsEJFile is called with false here and again in Search, so detection and the
                // later metadata step apply the same test.
                if (JournalFileDeterminationHelper.IsEJFile(new FileInfo(currentFileStr), false) == true) { return true; }
            }

            return false;
        }

        private static bool IsSamposDir(string pDir)
        {
            if (string.IsNullOrEmpty(pDir) || !Directory.Exists(pDir)) { return false; }

            string[] foundFiles = Directory.GetFiles(pDir);
            foreach (string currentFile in foundFiles)
            {
                // Matches the substring INITFILE anywhere in the returned path, case-sensitively,
                // while Search later reads only INITFILE.INI.
                if (currentFile.Contains("INITFILE")) { return true; }
            }

            return false;
        }

        static string GetCaptionFromRootDir(DirectoryInfo pRootDir)
        {
            string ret = "";
            // Builds a caption from the last four backslash-separated path segments in reverse
            // order, each followed by a space: C:\a\b\c\d\e gives "e d c b ".
            List<string> splittedRootDir = Enumerable.Reverse(pRootDir.FullName.Split('\\')).ToList<string>();

            int i = 0;
            foreach (var splitSegment in splittedRootDir)
            {
                if (i > 3) { break; }

                ret = ret + splitSegment + " ";
                i++;
            }

            return ret;
        }
    }
}
