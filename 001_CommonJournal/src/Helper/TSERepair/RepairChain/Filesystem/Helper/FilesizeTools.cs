/*
 * Checks whether the files on a TSE have plausible sizes. The three overloads all end in the
 * list-of-paths version. It returns true when there is nothing to check or every size is normal,
 * and false as soon as a size cannot be read or any file is over its limit. Files that are neither
 * EJ files nor TSE files, as judged by JournalFileDeterminationHelper, are ignored.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.JournalModels.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Filesystem.Helper
{
    public static class FilesizeTools
    {
        public static bool CheckFileSizes(string pDriveLetter, ARepairChainElement pOwner = null)
        {
            if (string.IsNullOrEmpty(pDriveLetter)) throw new System.ArgumentNullException();
            pOwner?.Log("Checking filesizes", LogEntryType.Info);
            // Only files in the drive root are listed, and the list is passed on without the
            // owner, so only the start message is logged.
            List<string> files = Directory.GetFiles(pDriveLetter).ToList(); //List with all files on the drive.

            //Check file sizes
            return CheckFileSizes(files);

        }

        public static bool CheckFileSizes(FileInfoList pFiles, FileSystemTools pOwner=null)
        {
            List<string> fileNames = new List<string>();
            if (pFiles!=null)
                foreach (var f in pFiles)
                {
                    // Reduces the FileInfo entries to full paths. A null list becomes empty and so
                    // counts as nothing to check.
                    fileNames.Add(f.FullName);
                }

            return CheckFileSizes(fileNames, pOwner);
        }

        public static bool CheckFileSizes(List<string> pFiles, FileSystemTools pOwner=null)
        {
            pOwner?.Log("Checking filesizes",LogEntryType.Info);

            if (pFiles==null || pFiles.Count<1)
            {
                pOwner?.Log("nothing to check", LogEntryType.Info);
                return true;
            }

            // Set when any file is unusually large. The method returns its negation, so false
            // means something was found.
            bool returnValue = false;
            foreach (var fileName in pFiles)
            {
                if (string.IsNullOrEmpty(fileName)) continue;

                FileInfo fileInfo = new FileInfo(fileName);
                long fileSize = 0;
                try
                {
                    fileSize = fileInfo.Length;
                }
                catch (System.Exception ex)
                {
                    pOwner?.Log(fileName + ": size could not be read" + ex.Message, LogEntryType.Error);
                    // An unreadable size ends the whole check at once with false, and later files
                    // are not examined.
                    return false;
                }



                if (JournalFileDeterminationHelper.IsEJFile(fileInfo, false))
                {
                    // The limit includes its bound: a file of exactly 100,000,000 bytes already
                    // counts as unusual.
                    if (fileSize >= 100000000)
                    {
                        pOwner?.Log(fileName + " has an unusual size", LogEntryType.Error);
                        returnValue = true;
                    }
                    else pOwner?.Log(fileName + " has a normal size", LogEntryType.Info);
                }
                else if (JournalFileDeterminationHelper.IsSwissbitTSEFile(fileInfo))
                {
                    // 1024 * 1024 * 1024 is 1,073,741,824 and fits in int. Files with extension
                    // ".007" get half of that, 536,870,912. Only sizes strictly above the limit
                    // count as unusual.
                    long maximumSize = 1024 * 1024 * 1024; //1 GB
                    if (fileInfo.Extension == ".007")
                    {
                        maximumSize = maximumSize / 2;
                    }
                    if (fileSize > maximumSize)
                    {
                        pOwner?.Log(fileName + " has an unusual size", LogEntryType.Error);
                        returnValue = true;
                    }
                    else pOwner?.Log(fileName + " has a normal size", LogEntryType.Positive);
                }

            }
            return !returnValue;
        }
    }
}
