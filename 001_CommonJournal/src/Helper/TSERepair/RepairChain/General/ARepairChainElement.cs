/*
 * Defines the common run cycle of the TSE repair chain elements and the shared helpers they use on
 * the TSE drive. Run marks the element as pending and calls the subclass Check; only when Check
 * fails and fix mode is on does it call TrySolveProblems. Subclasses set StageResult through the
 * Report methods, which also write to the owner's log, so Owner must be set before any of them
 * run. Further helpers build journal models from files on the drive, back the drive up into a
 * folder chosen by the TSE serial, and copy the latest backup and a clean journal back onto the
 * drive.
 */
using System;
using Common_Journal.General;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.Archiving;
using Common_Journal.Helper.TSERepair.RepairChain.Cleanup;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Helper_Versioning;

namespace Common_Journal.Helper.TSERepair.RepairChain.General
{
    /// <summary>
    /// Base class of the repair chain elements
    /// </summary>
    public abstract class ARepairChainElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pOwner">Reference tyo the repair tool who owns this object </param>
        /// <param name="pName">Name of this element</param>
        /// <param name="pDevState">Devstate</param>
        protected ARepairChainElement(RepairTool pOwner, string pName, RepairElementDevState pDevState)
        {
            Owner = pOwner;
            Name = pName;
            // The suffix is added before the initial StageResult is built, so that result's Sender
            // already carries it.
            if (pDevState == RepairElementDevState.Experimental)
            {
                Name += " exp!";
            }
            // StageResult starts as Idle and stays so for an element that Run skips.
            StageResult = new StageResult( Status.Idle,this);

            DevState = pDevState;
        }
        /// <summary>
        /// Name of the class
        /// </summary>
        public string Name
        {
            get; set;
        }
        /// <summary>
        /// reference to the result of this class
        /// </summary>
        public StageResult StageResult
        {
            get; set;
        }

        /// <summary>
        /// Reference to the owning RepairTool
        /// </summary>
        public RepairTool Owner { get; set; }

        /// <summary>
        /// DevState
        /// </summary>
        public RepairElementDevState DevState { get; set; }

        /// <summary>
        /// Runs this class
        /// </summary>
        /// <param name="pPara">Reference to the running parameter</param>
        /// <returns>true bei Erfolg</returns>
        public bool Run(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new System.ArgumentNullException();
            }

            if (pPara.Fix == false)
            {
                //Dont Run in checkmode if
                if (this is ArchivingTool || this is CleanUp)
                {
                    // In check mode, archiving and cleanup elements are skipped and count as
                    // successful, without any change to StageResult.
                    return true;
                }
            }

            // Marks the element as pending before Check runs; Check then replaces this with its
            // own result through the Report methods.
            ReportPendingResult("Prüfung");

            bool checkResult = Check(pPara);

            if (!checkResult)
            {
                // An experimental element may fix only when experimental fix mode is also set;
                // otherwise the run ends with false after the failed check, before
                // TrySolveProblems is called.
                if (DevState == RepairElementDevState.Experimental && pPara.Fix)
                {
                    if (!pPara.ExperimentalMode_Fix)
                    {
                        Log("This element needs experimental fix-mode active", LogEntryType.Warning);
                        return false;
                    }
                }
                // Outcomes: a passed check gives true, a failed check in check mode gives false,
                // and a failed check in fix mode gives the result of TrySolveProblems.
                if (pPara.Fix)
                {
                    ReportPendingResult("Trying to resolve");
                    if (!TrySolveProblems(pPara))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Check if this executable needs some repair work
        /// </summary>
        /// <param name="pPara"></param>
        /// <returns></returns>
        protected abstract bool Check(RepairParameter pPara);

        /// <summary>
        /// Solves problems n repairMode
        /// </summary>
        /// <param name="pPara"></param>
        /// <returns></returns>
        protected abstract bool TrySolveProblems(RepairParameter pPara);

        /// <summary>
        /// Gets the EJALLJournals located on the given TSE
        /// </summary>
        /// <param name="pDriveLetter"></param>
        /// <returns></returns>
        static System.Collections.Generic.List<EJAll> GetEJALLFromTSE(string pDriveLetter)
        {
            var out1 = new System.Collections.Generic.List<EJAll>();
            // A null result from the file helper leaves the returned list empty.
            var sam4sFiles = FileHelper.GetSam4SFiles(pDriveLetter);
            if (sam4sFiles != null)
            {

                foreach (var fileInfo in sam4sFiles)
                {

                    // Each file becomes its own EJAll model with a single-entry list, so N files
                    // yield N journals.
                    System.Collections.Generic.List<System.IO.FileInfo> singleFile = new FileInfoList()
                    {
                    fileInfo
                    };
                    var newJournaling = new EJAll();
                    newJournaling.SetFiles(singleFile, true);
                    out1.Add(newJournaling);
                }
            }
            return out1;


        }
        /// <summary>
        /// Gets the IXNOVIK journakls located on the TSE
        /// </summary>
        /// <param name="pDriveLetter"></param>
        /// <returns></returns>
        static System.Collections.Generic.List<IXNOVIK> GetIXNOVIKJournalsFromTSE(string pDriveLetter)
        {
            var out1 = new System.Collections.Generic.List<IXNOVIK>();
            // The path is joined without a separator, so the drive letter has to end with one:
            // "E:\" gives "E:\ECR120".
            string tmpPath = pDriveLetter + @"ECR120";
            if (System.IO.Directory.Exists(tmpPath) == false)
            {
                return out1;
            }

            //in questo momento ho su tmpPath la dir conenente gli IXNOVIK
            string[] potentialDirs = System.IO.Directory.GetDirectories(tmpPath);
            // Each immediate subfolder of ECR120 becomes one IXNOVIK model that holds every file
            // under it, including files in nested folders.
            foreach (var aPotentialDir in potentialDirs)
            {
                if (String.IsNullOrEmpty(aPotentialDir))
                {
                    continue;
                }
                string[] allFoundFiles = System.IO.Directory.GetFiles(aPotentialDir, @"*.*",
                    System.IO.SearchOption.AllDirectories);
                System.Collections.Generic.List<System.IO.FileInfo> filesFoundasFileInfo = new FileInfoList();
                foreach (var aFile in allFoundFiles)
                {
                    if (aFile == null)
                    {
                        continue;
                    }
                    filesFoundasFileInfo.Add(new System.IO.FileInfo(aFile));
                }

                IXNOVIK toAdd = new IXNOVIK();
                toAdd.SetFiles(filesFoundasFileInfo, true);
                out1.Add(toAdd);


            }

            return out1;

        }


        /// <summary>
        /// RÜckgabe der Liste aller auf der TSE gefundenen Kassenjournale
        /// </summary>
        /// <param name="pDriveLetter"></param>
        /// <returns></returns>
        protected System.Collections.Generic.List<P1P2BasedModel> GetAllJournalModelsFromTSE(string pDriveLetter)
        {
            // The combined list holds EJALL journals first, then IXNOVIK journals; it is empty,
            // never null, when none are found.
            var ejalls = GetEJALLFromTSE(pDriveLetter);
            var exreds = GetIXNOVIKJournalsFromTSE(pDriveLetter);
            var out1 = new System.Collections.Generic.List<P1P2BasedModel>();
            if (ejalls != null)
            {
                if (ejalls.Count > 0)
                {
                    out1.AddRange(ejalls);
                }
            }
            if (exreds != null)
            {
                if (exreds.Count > 0)
                {
                    out1.AddRange(exreds);
                }
            }
            return out1;

        }

        /// <summary>
        /// Meldet ein fehlergebenis
        /// </summary>
        /// <param name="pMessage"></param>
        protected void ReportNegativeResult(string pMessage)
        {
            // Each Report method replaces StageResult with a new object and logs the message with
            // a matching entry type; the pending variant logs it as Info.
            StageResult = new StageResult( Status.Error, this, pMessage);
            Log(pMessage, LogEntryType.Error);
        }

        /// <summary>
        /// Report a positive result
        /// </summary>
        /// <param name="pMessage"></param>
        protected void ReportPositiveResult(string pMessage = "Success")
        {
            // Without an argument the message is "Success"; an empty message becomes "Keine
            // Details" in StageResult but is still logged as empty.
            StageResult = new StageResult( Status.Success,this, pMessage);
            Log(pMessage, LogEntryType.Positive);
        }

        /// <summary>
        /// Report a pending result
        /// </summary>
        /// <param name="pMessage"></param>
        protected void ReportPendingResult(string pMessage)
        {
            StageResult = new StageResult(Status.Pending, this, pMessage);
            Log(pMessage);

        }

        /// <summary>
        /// Loggt einen Message
        /// </summary>
        /// <param name="pMessage"></param>
        /// <param name="pType">Art von logeintrag</param>
        public void Log(string pMessage, LogEntryType pType = LogEntryType.Info)
        {
            // Every Report method goes through here, so an element without an owner throws on its
            // first report.
            if (Owner == null)
            {
                throw new Exception("Internal errror");
            }

            // The same value, 10, is passed to the owner on every log call.
            Owner.WriteLogAndReportProgress(pMessage, pType, 10);
        }

        /// <summary>
        /// Kopiert ein Directory ins TSE
        /// </summary>
        /// <param name="pDriveLetter"></param>
        /// <param name="pSourceDir"></param>
        private void CopyDirectoryToTSE(string pDriveLetter, string pSourceDir)
        {
            // Copies the top-level files of the source folder to the same relative place on the
            // drive, then the files of its FOUND.000 subfolder. A missing or empty source path is
            // only logged before the method returns.
            Log("Copying files to TSE", LogEntryType.Info);
            if(string.IsNullOrEmpty(pSourceDir) ||  !System.IO.Directory.Exists(pSourceDir))
            {
                Log("Source directory is empty or not exists", LogEntryType.Info);
                return;
            }
            var files = System.IO.Directory.GetFiles(pSourceDir);
            Log("Copying " + files.Length + " file(s) to TSE", LogEntryType.Info);
            foreach (string sourcePath in files)
            {
                //Copiere in die normale Struktur
                string tmpPath = sourcePath.Replace(pSourceDir, "");
                // Removing the source prefix keeps the leading separator: with source "C:\bk",
                // file "C:\bk\A.ej" gives "\A.ej", and drive "E:" gives "E:\A.ej". Replace removes
                // every occurrence of the source path, not only the prefix.
                string targetPath = pDriveLetter + tmpPath;
                try
                {
                    // Copy overwrites, so a later source (the clean journal) replaces a file of
                    // the same name; failures are logged and do not stop the loop.
                    System.IO.File.Copy(sourcePath, targetPath, true);
                    Log("copied " + sourcePath + " to " + targetPath, LogEntryType.Positive);
                }
                catch (Exception)
                {
                    Log("could not copy " + sourcePath + " to " + targetPath, LogEntryType.Error);
                }
            }
            
            string journalDir = pSourceDir + "\\" + "FOUND.000";
            // FOUND.000 is optional; without it the second loop does nothing.
            files = System.IO.Directory.Exists(journalDir) ? System.IO.Directory.GetFiles(journalDir) : new string[0];
            foreach (string sourcePath in files)
            {
                string tmpPath = sourcePath.Replace(pSourceDir, "");
                string targetPath = pDriveLetter + tmpPath;
                System.IO.FileInfo name = new System.IO.FileInfo(targetPath);
                if (name.Directory != null && !name.Directory.Exists)
                {
                    // The target folder is created first because File.Copy does not create missing
                    // folders.
                    name.Directory.Create();
                }
                try
                {
                    // Unlike the first loop, this copy does not overwrite, so a file already on
                    // the drive throws and is logged as not copied.
                    System.IO.File.Copy(sourcePath, targetPath);
                    Log("copied " + sourcePath + " to " + targetPath, LogEntryType.Positive);
                }
                catch (Exception)
                {
                    Log("could not copy " + sourcePath + " to " + targetPath, LogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Wendet das letzte Backup an
        /// </summary>
        /// <param name="pDriveLetter"></param>
        /// <returns></returns>
        protected bool ApplyLatestBackupToTSE( string pDriveLetter)
        {
            try
            {
                // The serial read from the drive selects both the backup folder and the
                // clean-journal folder.
                var serial = TSEHelper.GetSerialTSE(pDriveLetter);
                string latestBackupDirectory = DirectoryHelper.GetLatestBackupDir(serial);
                Log("Applying latest backup from: " + latestBackupDirectory, LogEntryType.Info);
                if (string.IsNullOrEmpty(latestBackupDirectory))
                {
                    Console.WriteLine();
                }
                // The latest backup is copied first, then the clean journal, so a clean journal
                // file of the same name replaces the one written by the backup.
                this.CopyDirectoryToTSE( pDriveLetter, latestBackupDirectory);
                string cleanUpDir = DirectoryHelper.GetAppdataDir_TSE_CleanJournal(serial);
                // The clean journal is optional and is applied only when its folder exists.
                if (System.IO.Directory.Exists(cleanUpDir))
                {
                    Log("Applying clean journal from: " + cleanUpDir, LogEntryType.Info);
                    this.CopyDirectoryToTSE( pDriveLetter, cleanUpDir);
                }
            }
            catch (Exception tmpExe)
            {
                
                
                // Any exception, whether from reading the serial or from the helpers, ends the
                // method with false. Failed copies of single files are caught inside
                // CopyDirectoryToTSE and a missing backup folder is only logged, so those cases
                // still return true.
                Log("Applying backup failed: " + tmpExe.Message, LogEntryType.Info);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Erstellt ein Backup des Datenbestand
        /// </summary>
        /// <param name="pPara"></param>
        /// <returns></returns>
        public bool CreateBackup(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            string driveLetter = pPara.DriveLetter;
            if (string.IsNullOrEmpty(driveLetter))
            {
                throw new ArgumentNullException();
            }
            Log("Creating backup of drive: " + driveLetter);
            System.Collections.Generic.List<System.IO.FileInfo> filesToBackup;
            try
            {
                // Collection errors honour IgnoreBackupFailed: with the flag set, the method
                // returns true without backing anything up.
                filesToBackup = CollectFilesToBackup(driveLetter);

            }
            catch (Exception tmpExc)
            {
                Log("Error collecting files: "+tmpExc.Message, LogEntryType.Error);
                if (pPara.IgnoreBackupFailed)
                {
                    Log("Ignoring backupFailed", LogEntryType.Warning);
                    return true;
                }
                return false;
            }

            // An empty file list fails even when IgnoreBackupFailed is set, because only
            // collection and copy errors consult that flag.
            if (filesToBackup == null || filesToBackup.Count < 1)
            {
                Log("no files found for backup", LogEntryType.Error);
                return false;
            }
            //find the TSE-Serial to determine the directory on disc
            var tseInfo = TSEHelper.GetTSEInfoFromDrive(driveLetter);
            if (tseInfo == null)
            {
                Log("could not retrieve TSE-Info", LogEntryType.Error);
                return false;
            }

            if (tseInfo.TSESerial == null)
            {
                Log("could not retrieve TSE-Serial", LogEntryType.Error);
                return false;
            }

            var rootDir = DirectoryHelper.GetAppdataDir_Backup((tseInfo.TSESerial).ToString());
            

            foreach (var fileInfo in filesToBackup)
            {

                if (fileInfo == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(fileInfo.DirectoryName))
                {
                    continue;
                }
                // The drive part is cut from the folder path so the drive layout is mirrored: for
                // file "E:\ECR120\X\a.d01" and drive "E:" the relative path is "\ECR120\X", placed
                // under the backup root.
                string relativePath = fileInfo.DirectoryName.Replace(driveLetter, "");
                string fullTargetDir = rootDir + @"\" + relativePath;
                if (!System.IO.Directory.Exists(fullTargetDir))
                {
                    System.IO.Directory.CreateDirectory(fullTargetDir);
                } 
                string fullNameToWrite = fullTargetDir + @"\" + fileInfo.Name;
                
                try
                {

                    // Files already present in the backup are left untouched, so a repeated backup
                    // never replaces an earlier copy at the same path.
                    if (System.IO.File.Exists(fullNameToWrite))
                    {
                        //Datei existiert schon lokal. macht nix prinzipiell, aber eigentlich auch nicht nötig aufgefallen
                        continue;
                    }
                    fileInfo.CopyTo(fullNameToWrite, true);
                    Log("Backup of file: " + fileInfo + " to " + fullNameToWrite + " successfull");
                }
                catch (Exception tmpExe)
                {
                    Log("Backup of file: " + fileInfo + " to " + fullNameToWrite + " not successfull. " + tmpExe.Message, LogEntryType.Error);
                    // With IgnoreBackupFailed a failed file is skipped and the loop goes on;
                    // otherwise the first failure ends the backup with false, and files copied so
                    // far stay in place.
                    if (pPara.IgnoreBackupFailed)
                    {
                        continue;
                    }
                    return false;
                }


            }
            
            
            Log("Backup complete", LogEntryType.Positive);
            return true;
        }
        /// <summary>
        /// Collects file to backup from the TSE's disc
        /// </summary>
        /// <param name="pRootDir"></param>
        /// <returns></returns>
        private static System.Collections.Generic.List<System.IO.FileInfo> CollectFilesToBackup(string pRootDir)
        {
            // Searches only the top level of the drive root, but searches the ECR120 folder and
            // every FOUND.* folder of the root recursively.
            if (string.IsNullOrEmpty(pRootDir))
            {
                throw new System.ArgumentNullException();
            }

            System.Collections.Generic.List<string> targetDirs = new System.Collections.Generic.List<string> { pRootDir };
            string ecrDir = pRootDir + @"\ECR120";
            if (System.IO.Directory.Exists(ecrDir))
            {
                targetDirs.Add(ecrDir);
            }
            // GetDirectories throws when the root does not exist; CreateBackup catches that as a
            // collection error.
            string[] potFoundDirs = System.IO.Directory.GetDirectories(pRootDir, "FOUND.*", System.IO.SearchOption.TopDirectoryOnly);
            if (potFoundDirs.Length > 0)
            {
                targetDirs.AddRange(potFoundDirs);
            }
           

            FileInfoList fileList = new FileInfoList();

            // Each entry becomes a pattern such as "*.d*", which matches any extension that starts
            // with d.
            System.Collections.Generic.List<string> extensions = new System.Collections.Generic.List<string> { ".d*", ".ej", ".enc", ".ini", ".chk" , ".zip"};

            System.Collections.Generic.List<string> excludedFileNames = new System.Collections.Generic.List<string>
            {
                "TSE_INFO.DAT",
                "TSE_COMM.DAT"
            };

            foreach (var aTargetDir in targetDirs)
            {
                if (string.IsNullOrEmpty(aTargetDir))
                {
                    continue;
                }
                foreach (string anExtension in extensions)
                {
                    System.IO.SearchOption searchOpt = System.IO.SearchOption.TopDirectoryOnly;
                    if (aTargetDir != pRootDir)
                    {
                        searchOpt = System.IO.SearchOption.AllDirectories;
                    }
                    foreach (string foundFile in System.IO.Directory.EnumerateFileSystemEntries(aTargetDir, "*" + anExtension, searchOpt))
                    {

                        if (foundFile == null)
                        {
                            continue;
                        }
                      
                        System.IO.FileInfo newFileInfo = new System.IO.FileInfo(foundFile);
                        // The exclusion test uses List.Contains, an exact comparison that includes
                        // case.
                        if (excludedFileNames.Contains(newFileInfo.Name))
                        {
                            //File ist in Liste der zu ignorierenden Dateien
                            continue;
                        }
                        fileList.Add(newFileInfo);


                    }
                }
            }
            return fileList;
        }

        
    }
}
