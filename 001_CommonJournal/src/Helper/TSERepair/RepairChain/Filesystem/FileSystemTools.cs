/*
 * Repair-chain step that checks and repairs the TSE's file system. Check reads the properties of
 * every file in the drive root, checks file sizes (an unusual size only gives a pending note),
 * then runs chkdsk read-only. TrySolveProblems backs up the TSE, runs chkdsk repair, and may clean
 * bad sectors out of oversized journal files and retry once. It then runs Check again and, if that
 * still fails and the user agrees, formats the drive. DoCompleteErase fixes the order for that
 * last case: backup, format, chkdsk repair, then restoring the latest backup. CreateBackup and
 * ApplyLatestBackupToTSE are inherited members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common_Journal.General;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.Filesystem.Helper;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper;

namespace Common_Journal.Helper.TSERepair.RepairChain.Filesystem
{
    public class FileSystemTools : ARepairChainElement
    {
        private Format FormatTool { get; set; }
        private CheckDisk CheckDiskTool { get; set; }


        public FileSystemTools(RepairTool pOwner) : base(pOwner, "Filesystem", RepairElementDevState.Experimental)
        {
            // Both helpers get the owning RepairTool, not this element, so their progress goes
            // straight to the owner.
            CheckDiskTool   = new CheckDisk(pOwner);
            FormatTool      = new Format(pOwner);
        }

        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            var drL = pPara.DriveLetter;


            if (string.IsNullOrEmpty(drL)) throw new ArgumentNullException();

            ReportPendingResult("Checking filesystem");

            // Any file in the root whose properties cannot be read fails the check before chkdsk
            // runs.
            if (!TryRetrieveAllFiles(drL))
            {
                Log("could not retrieve all files on TSE", LogEntryType.Error);
                ReportNegativeResult("nicht alle Dateien können normal gelesen werden");
                return false;
            }

            //Check file sizes
            if (!FilesizeTools.CheckFileSizes(drL, this)) ReportPendingResult("Die Dateigrößen sind ungewöhnlich");

            // chkdsk runs without /F here, so this step only detects problems.
            if (!CheckDiskTool.Check(drL))
            {
                ReportNegativeResult("Das Dateisystem weist Fehler auf");
                return false;
            }

            ReportPositiveResult("Das Dateisystem scheint keine Fehler aufzuweisen");
            return true;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            return TryResolve(pPara);
        }

        /// <summary>
        /// pIsRecursiveCall is set only by the retry after bad-sector cleaning. It skips a second
        /// backup and allows at most one such retry, because the retry passes true and the cleaning
        /// branch is skipped when the flag is set.
        /// </summary>
        private bool TryResolve(RepairParameter pPara, bool pIsRecursiveCall = false)
        {

            if (pPara == null) throw new ArgumentNullException(nameof(pPara));

            var drL = pPara.DriveLetter;

            if (CheckDiskTool == null) throw new Exception();
            if (FormatTool == null) throw new Exception();

            ReportPendingResult("Repairing Filesystem");


            //Backup TSE-Daten erfassen
            if (!pIsRecursiveCall && !CreateBackup(pPara))
            {
                ReportNegativeResult("Backup der Daten konnte nicht gemacht werden");
                if (!pPara.IgnoreBackupFailed) return false;
            }

            //quickly try to repair fs with checkdisk because we have a backup
            if (!CheckDiskTool.Repair(drL)) //repair is tried up to 3 times
            {
                Log("Repairing via Checkdisk failed. ", LogEntryType.Info);

                FileInfoList files = FileHelper.GetJournalFilesFromTSE(drL);

                // Cleaning is tried only on the first pass, when journal files were found and at
                // least one size counts as unusual or could not be read.
                if (!pIsRecursiveCall && files != null && !FilesizeTools.CheckFileSizes(files, this))
                {
                    Log(
                        "maybe because the chunks cannot be created, because the journal files are big. Try to get some space on the TSE",
                        LogEntryType.Info);
                    var tempDir = new DirectoryInfo(Path.GetTempPath());
                    foreach (FileInfo file in files)
                    {
                        // Only files that fail the bad-sector check are cleaned, with the system
                        // temp directory as the working place.
                        if (!BadSectorFiltering.CheckBadSectorsInFile(file, this))
                        {
                            BadSectorFiltering.CleanBadSectorsFromFile(file, tempDir, this);
                        }
                    }

                    // The retry's result is returned directly, so the Check and format steps below
                    // run inside the retry, not again afterwards.
                    return TryResolve(pPara, true);
                }
                
            }


            // This point is reached after a successful chkdsk repair, or after a failed one when
            // no cleaning applied. Check reports its own result, and the line below then replaces
            // it.
            if (Check(pPara))
            {
                ReportPositiveResult("Das Dateisystem konnte repariert werden");
                return true;
            }

            Log("FS still seems to have problems. Doing a complete erase",
                LogEntryType.Error);


            // Formatting needs explicit confirmation. Cancel leaves the TSE unformatted and
            // returns false.
            if (MessageBox.Show("TSE muss formatiert werden. Daten der TSE werden danach wieder hergestellt. Formatieren?",
                "TSE formatieren",
                MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                ReportPositiveResult("Das Dateisystem konnte nicht repariert werden");
                return false;
            }

            if (!DoCompleteErase(pPara))
            {
                Log("Complete erase failed", LogEntryType.Error);
                ReportNegativeResult("Complete erase failed");
                return false;
            }

            ReportPositiveResult("TSE wurde neu formatiert");
            return true;
        }

        private void DeleteIndividualFiles(string pDriveLetter)
        {
            FileInfoList filesToDelete = FileHelper.GetAllIndividualFiles(pDriveLetter, true);
            // Logs how many files were selected and how many DeleteFiles returned as deleted, so
            // the two counts can be compared.
            Log(filesToDelete.Count + " found files to delete", LogEntryType.Info);

            FileInfoList deletedFiles = FileHelper.DeleteFiles(filesToDelete, true);
            Log(deletedFiles.Count + " deleted files", LogEntryType.Info);
        }

        /// <summary>
        /// Lists only files in the drive root, not subfolders. Reading each file's Length forces a
        /// metadata access, so an unreadable entry throws and the method returns false.
        /// </summary>
        private bool TryRetrieveAllFiles(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter)) throw new ArgumentNullException();

            List<string> files;
            try
            {
                //List with all files on the drive.
                files = Directory.GetFiles(pDriveLetter).ToList();


                //Try get all file properties
                foreach (var filePath in files)
                {
                    if (string.IsNullOrEmpty(filePath)) continue;

                    string tempString = FileInfoToString(new FileInfo(filePath));
                    Log(tempString + " can be retrieved", LogEntryType.Info);
                    
                }
            }
            catch (Exception ex)
            {
                var tempString = "Maybe error (could not read all files on drive): " + ex.Message;
                Log(tempString, LogEntryType.Error);
                return false;
            }


            Log(files.Count + " file(s) found on TSE. All can be retrieved normally", LogEntryType.Info);
            // After every property has been read, the full list is logged again with sizes,
            // truncated by FileList2String.
            var tempString2 = FileList2String(files);
            Log(tempString2, LogEntryType.Info);

            return true;
        }

        private static string FileInfoToString(FileInfo pFi)
        {
            if (pFi == null) return "";

            return pFi.Name + " " +
                   "Size: " + pFi.Length + " byte(s)";
        }

        private static string FileList2String(IEnumerable<string> pFiles)
        {
            string tempString = "FileList \n";
            if (pFiles != null)
            {
                foreach (var file in pFiles)
                {
                    if (string.IsNullOrEmpty(file)) continue;

                    tempString += file;
                    try
                    {
                        FileInfo fi = new FileInfo(file);
                        tempString = tempString + " Size: " + fi.Length + " byte(s)";

                    }
                    catch (Exception)
                    {
                        // A size that cannot be read is noted in the text and does not stop the
                        // listing.
                        tempString += " size could not be read";

                    }

                    tempString += "\n";
                }
            }

            // The text is cut to its first 1024 characters and "..." is added. For example, 1500
            // characters lose 476 and end up 1027 long.
            if (tempString.Length > 1024)
            {
                var shortenBy = tempString.Length - 1024;

                if (shortenBy<1) shortenBy = 0;

                tempString = tempString.Remove(1024, shortenBy);
                tempString += "...";
            }

            return tempString;
        }


        /// <summary>
        /// The backup comes before the format because formatting wipes the drive. The restore comes
        /// last, after chkdsk has confirmed the new file system.
        /// </summary>
        private bool DoCompleteErase(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();


            if (FormatTool == null) throw new Exception();
            if (CheckDiskTool == null) throw new Exception();

            //Backup TSE-Daten erfassen
            if (!CreateBackup(pPara))
            {
                Log("Creating backup failed", LogEntryType.Info);
                if (!pPara.IgnoreBackupFailed) return false;
            }



            //do a complete format
            Log("Doing a complete erase. Please do not remove TSE", LogEntryType.Info);

            // Format.Run returns false without formatting when the drive is not removable.
            if (!FormatTool.Run(pPara.DriveLetter))
            {
                Log("Format failed", LogEntryType.Error);
                return false;
            }

            // Uses the default of three chkdsk repair attempts on the freshly formatted drive.
            if (!CheckDiskTool.Repair(pPara.DriveLetter))
            {
                Log("Checkdisk failed", LogEntryType.Error);
                return false;
            }

            if (!ApplyLatestBackupToTSE(pPara.DriveLetter))
            {
                ReportNegativeResult("Applying latest backup failed");
                return false;
            }

            return true;
        }
    }
}
