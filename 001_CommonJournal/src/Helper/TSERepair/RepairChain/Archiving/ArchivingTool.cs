/*
 * Repair-chain step that zips the TSE's app data working directory and copies the archive to the
 * TSE and to a network archive directory. Check returns true, with nothing to do, when archiving
 * is switched off or the working directory does not exist. It returns false only when there is a
 * directory to archive. TrySolveProblems does the work: it compresses into the general app data
 * directory, copies to the TSE root if enough space is free, and copies to the network directory
 * if one is present. A failed copy to either target fails the step, while too little space on the
 * TSE only logs an error.
 */
using System;
using System.IO;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Archiving
{
    /// <summary>
    /// compresses the app data directory of the TSE
    /// and stores the archive on the TSE and in the network archive directory
    /// </summary>
    public class ArchivingTool : ARepairChainElement
    {
        public ArchivingTool(RepairTool pOwner) 
            : base(pOwner, "Archiving", RepairElementDevState.Stable)
        {
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            // Archiving switched off by the parameter counts as a successful check.
            if (!pPara.Archive)
            {
                ReportPositiveResult("Archiving skipped");
                return true;
            }

            return CheckIfSomethingToArchive(pPara);
        }

        private bool CheckIfSomethingToArchive(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            // The path comes from drive letter to TSE serial to the per-serial app data directory.
            if (!Directory.Exists(DirectoryHelper.GetAppdataDir_TSE(TSEHelper.GetSerialTSE(pPara.DriveLetter))))
            {
                ReportPositiveResult("Nothing to archive");
                return true;
            }

            // False signals that a directory exists and should be archived.
            return false;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {

            if (pPara == null) throw new ArgumentNullException();


            // A compression failure returns false without a report of its own, so this message is
            // the only one. A copy failure has already reported "Archiving failed", so this adds a
            // second negative result.
            if (!ArchiveWorkingDirectory(pPara.DriveLetter))
            {
                ReportNegativeResult("Probleme beim Archivieren");
                return false;
            }

            ReportPositiveResult("Success");
            return true;
        }


        private bool ArchiveWorkingDirectory(string pDriveLetter)
        {
            // An empty drive letter throws before any serial lookup.
            if (string.IsNullOrEmpty(pDriveLetter)) throw new ArgumentNullException();

            var bla = TSEHelper.GetSerialTSE(pDriveLetter);

            string appDataDirTSE = DirectoryHelper.GetAppdataDir_TSE(bla);

            Log("Compressing directory: " + appDataDirTSE, LogEntryType.Info);

            string tmp = "";
            // Spaces and newlines are removed from the serial so it can sit in a file name. For
            // example, "AB 12\n" becomes "AB12". An empty serial leaves an empty part in the name.
            if (!String.IsNullOrEmpty(bla))
            {
                tmp = bla.Replace(" ", "");
                tmp = tmp.Replace("\n", "");
            }

            // DateTime.Now.Ticks makes the name differ from run to run, so earlier archives in the
            // same target folders are not hit by name.
            var archiveFileName = "SyneDex_" + DateTime.Now.Ticks + "_" + tmp + ".zip";

            Log("This could take a few minutes. Please wait!", LogEntryType.Info);

            // The zip is written to the application data folder above the directory it compresses.
            string destinationFileInAppData = DirectoryHelper.GetAppdataDir() + "\\" + archiveFileName;


            //Compressing
            var archiveFilePath = PackagingHelper.CompressFolder(appDataDirTSE, destinationFileInAppData, "");
            // An empty path from CompressFolder means compression failed, and no copy is tried.
            if (string.IsNullOrEmpty(archiveFilePath))
            {
                Log("Compressing failed", LogEntryType.Error);
                return false;
            }


            //try to copy file to TSE
            bool copyingToTSEFailed = false;

            FileInfo tempInfo = new FileInfo(archiveFilePath);
            Log("Compressing done: " + archiveFilePath + " size: " + tempInfo.Length, LogEntryType.Positive);

            DriveInfo drInfo = new DriveInfo(pDriveLetter);
            // At least 300,000,000 bytes must be free on the TSE. Below that, the TSE copy is
            // skipped and logged, but this alone does not fail the step.
            if (drInfo.AvailableFreeSpace >= 300000000)
            {
                Log("Copying archive to TSE", LogEntryType.Info);
                try
                {
                    // The drive letter and file name are joined directly, so with a letter like
                    // "E:\" the archive lands in the drive root.
                    string target = pDriveLetter + tempInfo.Name;
                    // File.Copy without overwrite throws if the target already exists. That case
                    // is caught below and counts as a failed copy.
                    File.Copy(tempInfo.FullName, target);
                    if (File.Exists(target)) Log("Done...", LogEntryType.Positive);
                    else
                    {
                        Log("file not exist", LogEntryType.Error);
                        copyingToTSEFailed = true;
                    }
                }
                catch (Exception ex)
                {
                    Log("Could not copy: " + ex.Message, LogEntryType.Error);
                    copyingToTSEFailed = true;
                }
            }
            else Log("not enough space on TSE. skipping copying archive to TSE", LogEntryType.Error);



            //network detection and archiving
            var networkArchiveDir = DirectoryHelper.GetNetworkArchiveDir();
            // With no network directory configured or reachable, the network copy is skipped
            // without failing the step.
            if (!string.IsNullOrEmpty(networkArchiveDir) && Directory.Exists(networkArchiveDir))
            {
                Log("TALNELOR-network recognized. Copying data to network", LogEntryType.Info);
                try
                {
                    string target = networkArchiveDir + "\\" + tempInfo.Name;
                    File.Copy(tempInfo.FullName, target);
                    if (File.Exists(target)) Log("Done...", LogEntryType.Positive);
                    else
                    {
                        Log("File not found", LogEntryType.Error);
                        // A network copy failure sets the same flag as a TSE copy failure, so it
                        // also fails the step.
                        copyingToTSEFailed = true;
                    }
                }
                catch (Exception ex)
                {
                    Log("Could not copy: " + ex.Message, LogEntryType.Error);
                    copyingToTSEFailed = true;
                }
            }


            if (copyingToTSEFailed) ReportNegativeResult("Archiving failed");
            else ReportPositiveResult("Success");

            return !copyingToTSEFailed;
        }

    }

}
