/*
 * Checks and repairs the journal files on a TSE drive as one element of a repair chain. Check only
 * inspects the drive and reports results, while TrySolveProblems first makes a backup and then
 * changes the drive. TrySolveProblems removes zero-byte files, repairs bad sectors, corrects EJALL
 * file names, merges split EJALL files and moves checkdisk chunks back into the journals. Both
 * paths first settle the journal mode through SetJournalMode, because the EJALL-only steps and the
 * mode detection read pPara.JournalMode. Both paths end with the number-progression pass, which
 * fills the shared ValidationResults property that GetValidationResults then reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using Common_Journal.General;
using Common_Journal.Helper.EventManagement;
using Common_Journal.Helper.TSERepair.General;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator;
using Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator.DataTypes;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal
{
    /// <summary>
    /// Repair chain element for the journal. The base class receives the owner, the element name
    /// and its development state, and it calls the Check and TrySolveProblems overrides.
    /// </summary>
    public class JournalTool : ARepairChainElement
    {
        public JournalTool(RepairTool pOwner) : base(pOwner, "Journal", RepairElementDevState.Experimental) { }

        #region check
        /// <summary>
        /// Returns false only when checkdisk chunks hold journal parts, when a journal sector holds
        /// invalid data, or when a journal file has zero bytes. An unusable journal mode,
        /// unexpected EJALL names, split EJALL files and an incomplete number progression are only
        /// reported, and the method still returns true.
        /// </summary>
        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            if (string.IsNullOrEmpty(pPara.DriveLetter)) throw new ArgumentException("DriveLetter is empty");
            string driveLetter = pPara.DriveLetter;

            // This runs before the chunk check so that pPara.JournalMode is settled for the
            // EJALL-specific checks below. A false result, for example when both journal types are
            // present, is only reported here.
            if (!SetJournalMode(pPara))
            {
                ReportNegativeResult("The journalMode " + pPara.JournalMode + " cannot be processed -> ignored");
            }

            // Journal parts that exist only in checkdisk chunks cannot be checked in place, so the
            // check stops here with false.
            if (CheckUnallocatedCheckDiskFounds(pPara))
            {
                ReportNegativeResult("Checkdisk-chunks found that contains parts of the journal");
                return false;
            }

            // A drive with no journal files passes the check at once, because none of the later
            // checks would have data to work on.
            if (!FileHelper.AnyJournalFilesExists(pPara.DriveLetter))
            {
                ReportPositiveResult("Auf der Karte wurde kein Journal gefunden");
                return true;
            }

            ReportPendingResult("Checking journal");
            //3. Badsectors auf Karte checken
            if (!BadSectorFiltering.CheckForBadSectors(driveLetter, this))
            {
                ReportNegativeResult("Mindestens ein Sektor im Journal enthält invalide Daten");
                return false;
            }
            //5. 0-Bytes in Journal
            if (!CheckZeroBytesFiles(driveLetter))
            {
                ReportNegativeResult("Es befinden sich Journal-Dateien auf der TSE die 0 Byte groß sind");
                return false;
            }

            // The file-name and split-file checks only apply to EJALL journals. Their results are
            // reported but do not make the check fail.
            if (pPara.JournalMode == JournalMode.EJALL)//EJALL specific checks
            {
                if (!CheckEJALLFileNames(pPara))
                {
                    ReportNegativeResult("Die Dateinamen des Journals sind unerwartet -> Ignored");
                }

                if (MultipleEJFilesExistForOneSerial(pPara))
                {
                    ReportNegativeResult("Das Journal geht unerwartet über mehrere Dateien-> Ignored");
                }
            }

            //9. ckeck zahlenfolgen
            if (!DoNumberProgressionCheck(driveLetter))
            {
                ReportNegativeResult("Ein Journal auf der TSE ist nicht vollständig");
            }
            // ValidationResults was just rebuilt by DoNumberProgressionCheck, so this text
            // reflects the journals that are on the drive now.
            string validationResults = GetValidationResults();
            if (!string.IsNullOrEmpty(validationResults))
                ReportPositiveResult("Bitte prüfen, ob die Daten für diese TSE Sinn ergeben: \n"
                                    + validationResults);
            return true;
        }

        /// <summary>
        /// Returns an empty string when no number-progression pass has run yet, so callers can test
        /// the result with IsNullOrEmpty.
        /// </summary>
        private string GetValidationResults()
        {
            if (ValidationResults != null) return ValidationResults.ToString();
            return "";
        }

        #endregion

        #region solve
        /// <summary>
        /// Changes the drive in a fixed order: backup, zero-byte files, bad sectors, journal mode,
        /// EJALL names and merging, checkdisk reallocation, number progression. Any failing step
        /// before the number progression returns false and leaves the later steps undone. An
        /// incomplete journal at the end is only logged, and the method still returns true.
        /// </summary>
        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            string driveLetter = pPara.DriveLetter;
            if (string.IsNullOrEmpty(driveLetter)) throw new ArgumentNullException();
            // The serial is used to resolve the app-data directory for the cleaned journal. Both
            // must resolve before anything on the drive is touched.
            string serial = TSEHelper.GetSerialTSE(driveLetter);
            if (string.IsNullOrEmpty(serial)) throw new Exception("cannot retrieve serial of TSE");
            if (string.IsNullOrEmpty(DirectoryHelper.GetAppdataDir_TSE_CleanJournal(serial))) throw new Exception("Error getting directory for journal recovery");

            // The backup is made before any deleting or renaming, so that a later failed step
            // still leaves a copy of the original data.
            if (!CreateBackup(pPara))
            {
                ReportNegativeResult("Backup konnte nicht gemacht werden");
                return false;
            }

            //2. 0-bytes files löschen
            if (!CheckZeroBytesFiles(driveLetter) && !DeleteZeroByteJournalFiles(driveLetter))
            {
                ReportNegativeResult("Zero byte files could not be fixed");
                return false;
            }

            //3. Badsektoren auf Karte reparieren
            if (!BadSectorFiltering.CheckForBadSectors(driveLetter, this))
            {
                if (!BadSectorFiltering.RepairBadSectors(pPara, this))
                {
                    ReportNegativeResult("Bad sectors could not be fixed");
                    return false;
                }
                Log("Bad sectors fixed", LogEntryType.Positive);
            }

            // Unlike Check, a mixed or otherwise unusable journal mode stops the repair here,
            // before any renaming or merging.
            if (!SetJournalMode(pPara))
            {
                ReportNegativeResult("The journalMode " + pPara.JournalMode + " cannot be processed");
                return false;
            }
            if (pPara.JournalMode == JournalMode.EJALL)
            {
                // Names are corrected only when the name check fails. Returning false here stops
                // the repair before any merging.
                if (!CheckEJALLFileNames(pPara) && !CorrectEJFilenames(pPara))
                {
                    ReportNegativeResult("could not correct fileNames");
                    return false;
                }

                // 6. doppelte Journal-Dateien des gleichen Registers zu einer.
                // wird nur probiert, wenn auch wirklich mehrere drauf sind
                if (MultipleEJFilesExistForOneSerial(pPara))
                {
                    // Runs after the name correction, so it works on files that already follow the
                    // expected names.
                    CombineMultipleEJALLFilesOfOneSerial(pPara);
                }
            }

            //4. Wenn ggf. Teile von Journalen nicht mehr im Dateisystem vorhanden sind (z.B. durch chkdsk) -> Durchsuche CheckDisc Chunks, ob vorhanden 
            if (CheckUnallocatedCheckDiskFounds(pPara))
            {
                Log("Unallocated chunks found. Trying to allocate to specific journal-files", LogEntryType.Warning);
                if (!ReAllocateCheckdiskChunks(pPara))
                {
                    ReportNegativeResult("Reallocating checkDisk chunks failed");
                    return false;
                }
                Log("CheckDisk chunks reallocated", LogEntryType.Positive);
            }

            //9. ckeck zahlenfolgen
            if (!DoNumberProgressionCheck(driveLetter))
            {
                Log("Everything done, but a journal seems to be incomplete", LogEntryType.Error);
            }
            string validationResults = GetValidationResults();
            if (!string.IsNullOrEmpty(validationResults))
                ReportPositiveResult("Bitte prüfen, ob die Daten für die Kasse Sinn ergeben: \n"
                                     + validationResults);
            else ReportPositiveResult("Everything done");
            return true;
        }

        /// <summary>
        /// Checks, wether the JournalMode is set correctly. If not -> it tries to determine (if possible)
        /// If both types are on the card, false is returned
        /// </summary>
        /// <param name="pPara"></param>
        private bool SetJournalMode(RepairParameter pPara)
        {
            if (pPara.JournalMode == JournalMode.None)
            {
                pPara.JournalMode = DetermineJournalMode(pPara);

            }
            ReportPendingResult("JournalMode set:  " + pPara.JournalMode);

            if (pPara.JournalMode == JournalMode.Multiple)
            {
                ReportNegativeResult("There are multiple journal types mixed. This is not implemented yet");
                return false;
            }
            if (pPara.JournalMode == JournalMode.None)
            {
                ReportPositiveResult("There is no journal found on TSE. Nothing to do here");
                return true;
            }

            return true;
        }

        /// <summary>
        /// The drive's top level is checked for both journal types first. Only when neither is
        /// found are the checkdisk chunks tested. For example, one chunk that matches the IXNOVIK
        /// test and none that match the EJ test gives IXNOVIK. Chunks of both kinds give Multiple.
        /// </summary>
        private JournalMode DetermineJournalMode(RepairParameter pPara)
        {
            string driveLetter = pPara.DriveLetter;

            bool containsEJData = DriveContainsEJALLData(driveLetter);
            bool containsIXNOVIKData = DriveContainsIXNOVIKData(driveLetter);

            if (containsEJData && !containsIXNOVIKData) return JournalMode.EJALL;
            if (containsIXNOVIKData && !containsEJData) return JournalMode.IXNOVIK;
            // The non-short-circuit & gives the same result as && here, because both flags are
            // already computed booleans.
            if (containsIXNOVIKData & containsEJData) return JournalMode.Multiple;
            if (!containsIXNOVIKData && !containsEJData)
            {
                string status =
                    "No journal found on card. checking, if there are journal parts in any checkdiskchunks";
                ReportPendingResult(status);

                if (CheckUnallocatedCheckDiskFounds(pPara))
                {
                    var chunks = JournalPartsReallocator.FindChunks(pPara.DriveLetter);
                    if (chunks == null || chunks.Count < 1) return JournalMode.None;

                    status = chunks.Count + " chunks found. Checking, which repairMode should be applied. This could take a while";
                    ReportPendingResult(status);
                    // ER and EJ collect matches over all chunks, so a single chunk of either kind
                    // is enough to set its flag.
                    bool ER = false;
                    bool EJ = false;
                    foreach (var chunk in chunks)
                    {
                        if (Common_Journal.JournalModels.General.JournalFileDeterminationHelper.IsIXNOVIKFile(chunk, false, true))
                        {
                            ReportPendingResult("IXNOVIK-data found in " + chunk.Name);
                            ER = true;
                        }
                        if (Common_Journal.JournalModels.General.JournalFileDeterminationHelper.IsEJFile(chunk, true))
                        {
                            ReportPendingResult("EJALL-data found in " + chunk.Name);
                            EJ = true;
                        }
                    }
                    if (ER && !EJ) return JournalMode.IXNOVIK;
                    if (!ER && EJ) return JournalMode.EJALL;
                    if (ER && EJ) return JournalMode.Multiple;

                }
            }

            // Reached when no journal data is found on the drive or in the chunks.
            return JournalMode.None;
        }

        private static bool DriveContainsIXNOVIKData(string pParaDriveLetter)
        {
            // Only top-level directories are looked at, and the match is by substring, so any
            // folder name that contains one of these words counts as IXNOVIK data.
            foreach (string directory in Directory.GetDirectories(pParaDriveLetter))
            {
                if (!string.IsNullOrEmpty(directory))
                {
                    string d = directory.ToLower();
                    if (d.Contains("ecr") || d.Contains("prginit") || d.Contains("prgmode")) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only top-level files are listed. The test is a case-insensitive substring match on the
        /// full path string returned by GetFiles, so "ejall" anywhere in that path counts.
        /// </summary>
        private static bool DriveContainsEJALLData(string pParaDriveLetter)
        {
            foreach (string file in Directory.GetFiles(pParaDriveLetter))
            {
                if (file.ToLower().Contains("ejall")) return true;
            }

            return false;
        }



        /// <summary>
        /// Searchesc Checkdisk files, tries to get the files, that were lost coasted by chkdsk
        /// 
        /// </summary>
        /// <param name="pPara"></param>
        private bool ReAllocateCheckdiskChunks(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            var info = TSEHelper.GetTSEInfoFromDrive(pPara.DriveLetter);
            if (info == null)
            {
                Log("could not fetch info from TSE", LogEntryType.Error);
                return false;
            }
            var journalModels = GetAllJournalModelsFromTSE(pPara.DriveLetter);
            Log("Try finding parts for reallocation", LogEntryType.Info);
            var sources = JournalPartsReallocator.InterpreteChunks(pPara, this);
            // A null interpretation means there is nothing to reassign, which counts as success
            // and leaves the chunk directories in place.
            if (sources == null)
            {
                Log("nothing found", LogEntryType.Info);
                return true;
            }
            Log("Current: " + sources, LogEntryType.Info);
            Log("Reallocating chunks", LogEntryType.Info);
            var result = JournalPartsReallocator.ReAllocate(sources,
                pPara,
                journalModels, this);
            Log("Reallocating finished: " + result.Restored + " receipts restored", LogEntryType.Info);
            Log("deleting chunks", LogEntryType.Info);
            // DeleteChunkDirectories may return null, so the list of deleted paths is only logged
            // when one is given.
            var deleted = JournalPartsReallocator.DeleteChunkDirectories(pPara.DriveLetter);
            if (deleted != null)
            {
                foreach (var path in deleted)
                {
                    Log("Directory deleted: " + path, LogEntryType.Info);
                }
            }
            return true;

        }

        /// <summary>
        /// True when FindChunks returns a list with at least one chunk. A null or empty result
        /// gives false.
        /// </summary>
        private bool CheckUnallocatedCheckDiskFounds(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();

            Log("Checking, if there are unallocated chains found by checkdisk", LogEntryType.Info);
            var chunks = JournalPartsReallocator.FindChunks(pPara.DriveLetter);
            if (chunks == null)
            {
                Log("no chunks found", LogEntryType.Info);
                return false;
            }
            Log(chunks.Count + " found", LogEntryType.Info);

            return chunks.Count >= 1;
        }


        /// <summary>
        /// All journal files are passed to DeleteZeroByteFiles, and the number of files it deleted
        /// is logged. The method reports true after the attempt whatever that count is.
        /// </summary>
        private bool DeleteZeroByteJournalFiles(string pDriveLetter)
        {
            Log("Checking for zero byte files", LogEntryType.Info);

            var zeroBytefiles = FileHelper.GetJournalFilesFromTSE(pDriveLetter);
            Log("Found " + zeroBytefiles.Count + " journal files", LogEntryType.Info);
            Log("Trying to delete..", LogEntryType.Info);
            var deleted = FileHelper.DeleteZeroByteFiles(zeroBytefiles, true);
            Log(deleted.Count + " files with size 0-byte deleted", LogEntryType.Info);
            return true;
        }

        /// <summary>
        /// Returns false at the first journal file with a length of zero and logs no further files.
        /// Null entries are skipped, and a null or empty file list passes.
        /// </summary>
        private bool CheckZeroBytesFiles(string pDriveLetter)
        {
            Log("Checking journal filesizes for zero byte files", LogEntryType.Info);

            var files = FileHelper.GetJournalFilesFromTSE(pDriveLetter);
            if (files == null || files.Count < 1)
            {
                Log("Nothing to check", LogEntryType.Info);
                return true;
            }

            foreach (var file in files)
            {
                if (file != null)
                {
                    Log("checking " + file.Name, LogEntryType.Info);
                    if (file.Length == 0)
                    {
                        Log("Journal filesize is 0", LogEntryType.Error);
                        return false;
                    }
                    Log("Journal filesize is " + file.Length + ". OK", LogEntryType.Positive);
                }

            }

            return true;
        }

        /// <summary>
        /// Runs four checks in order: extension, serial in the name, EJALL_ prefix, then
        /// duplicates. It returns false at the first one that fails and logs which one.
        /// </summary>
        private bool CheckEJALLFileNames(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            if (string.IsNullOrEmpty(pPara.DriveLetter)) throw new ArgumentException();

            Log("Checking Filenames of EJALL-files", LogEntryType.Info);

            // IXNOVIK journals have no EJALL naming rule, so they always pass.
            if (pPara.JournalMode == JournalMode.IXNOVIK)
            {
                Log("JournalMode is set to IXNOVIK. skipping", LogEntryType.Info);
                return true;
            }

            // The EJALL name checks run on the list from GetSam4SFiles, while the correction in
            // CorrectEJFilenames works on GetJournalFilesFromTSE.
            var ejallFiles = FileHelper.GetSam4SFiles(pPara.DriveLetter);
            if (ejallFiles == null || ejallFiles.Count < 1)
            {
                Log("Nothing to check", LogEntryType.Info);
                return true;
            }


            //sind die Endungen anders als .dat
            if (!CheckFileExtensionEJALL(ejallFiles))
            {
                Log("Fileextension of at least one file do not match", LogEntryType.Error);
                return false;
            }

            //sind die erwarteten Seriennummern im Dateinamen codiert
            if (!CheckSerialContainedInFileNameEJALL(ejallFiles, pPara))
            {
                Log("Serial is not contained in at least one file", LogEntryType.Error);
                return false;
            }

            //enthalten alle Dateien den erwarteten EJALL_Prefix im Dateinamen.
            if (!EJALLPreFixInFilenames(ejallFiles))
            {
                Log("EJALL_Prefix is not contained in at least one file", LogEntryType.Error);
                return false;
            }

            if (!CheckDupesInFiles(ejallFiles))
            {
                Log("At least one file is a dupe", LogEntryType.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The prefix test is case-sensitive and matches anywhere in the name, so "x_EJALL_1.dat"
        /// passes and "ejall_1.dat" fails.
        /// </summary>
        private static bool EJALLPreFixInFilenames(FileInfoList pJournalFiles)
        {
            foreach (var journalFile in pJournalFiles)
            {
                if (!journalFile.Name.Contains("EJALL_")) return false;
            }
            return true;
        }

        /// <summary>
        /// Names are compared exactly, including case, against the names already seen. The first
        /// repeated name returns false.
        /// </summary>
        private bool CheckDupesInFiles(FileInfoList pJournalFiles)
        {
            List<string> names = new List<string>();
            foreach (var journalFile in pJournalFiles)
            {
                if (journalFile != null)
                {
                    string status = "current file " + journalFile;
                    Log(status, LogEntryType.Info);
                    if (names.Contains(journalFile.Name))
                    {
                        Log(journalFile.Name + " exists multiple times", LogEntryType.Error);
                        return false;
                    }
                    names.Add(journalFile.Name);
                }
            }
            return true;
        }

        /// <summary>
        /// Checks, wether the expected production-ECR-Code is part of the filename. E.g 74499 is factory Uno ec code 
        /// and 000002 is its pre-production serial-->Filename of files from this cash register must contain 74499 or 000002
        /// </summary>
        /// <param name="pJournalFiles"></param>
        /// <param name="pPara"></param>
        /// <returns></returns>
        private bool CheckSerialContainedInFileNameEJALL(FileInfoList pJournalFiles, RepairParameter pPara)
        {
            if (pJournalFiles != null)
                foreach (var journalFile in pJournalFiles)
                {
                    if (journalFile != null)
                    {
                        List<string> possibleValues = GetPossibleSerialsOfFilename(pPara, journalFile);
                        foreach (var value in possibleValues)
                        {
                            if (value == null) continue;
                            if (journalFile.Name.ToLower().Contains(value.ToLower())) return true;
                        }
                    }
                }

            return false;
        }

        /// <summary>
        /// The first candidate is the serial that GetCashregisterSerial gives for the file, which
        /// may be null or empty. The second candidate, the serial with its model prefix removed, is
        /// only added when the first is non-empty; for example, API-P-74499 yields API-P-74499 and
        /// 74499.
        /// </summary>
        private List<string> GetPossibleSerialsOfFilename(RepairParameter pPara, FileInfo pJournalFile)
        {
            List<string> values = new List<string>();
            string value = CashregisterSerialDeterminationHelper.GetCashregisterSerial(pPara, pJournalFile);
            values.Add(value);
            if (!string.IsNullOrEmpty(value))
            {
                //for example for Uno: API-P-74499 -> 74499
                values.Add(CashregisterSerialDeterminationHelper.RemoveModelPrefix(value));
            }
            if (values.Count < 1)
            {
                Log("cannot assume expected name (serial unknown)", LogEntryType.Error);
                return null;
            }

            return values;
        }


        /// <summary>
        /// Compares each extension in lower case, so ".DAT" passes. It returns false at the first
        /// file with any other extension.
        /// </summary>
        private bool CheckFileExtensionEJALL(FileInfoList pFiles)
        {
            foreach (var journalFile in pFiles)
            {
                if (journalFile.Extension.ToLower() != ".dat")
                {
                    string text = journalFile.Name + " has wrong extension";
                    Log(text, LogEntryType.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Corrects names in two passes. The first pass changes each non-empty extension other than
        /// ".dat" to ".dat"; for example, EJALL_1.txt becomes EJALL_1.dat. The second pass renames
        /// each file whose serial is known to the name built by CreateEJALLFileName. Failed renames
        /// in the second pass are only logged, and the method returns true whenever the first pass
        /// succeeds.
        /// </summary>
        private bool CorrectEJFilenames(RepairParameter pPara)
        {
            Log("Correcting Filenames", LogEntryType.Info);

            var ejFiles = FileHelper.GetJournalFilesFromTSE(pPara.DriveLetter);
            if (ejFiles == null || ejFiles.Count < 1)
            {
                Log("Nothing to correct", LogEntryType.Info);
                return true;
            }

            //sind die Endungen anders als .dat
            foreach (var journalFile in ejFiles)
            {
                if (journalFile != null)
                {
                    string text = "current file " + journalFile;

                    // This comparison is case-sensitive, unlike CheckFileExtensionEJALL, so ".DAT"
                    // is renamed to ".dat" here as well. Files without an extension are left
                    // alone.
                    if (journalFile.Extension != ".dat" && !string.IsNullOrEmpty(journalFile.Extension))
                    {
                        text += " has wrong extension";
                        Log(text, LogEntryType.Warning);
                        // Replace removes the extension text wherever it appears in the name, not
                        // only at its end.
                        string newName = journalFile.Name.Replace(journalFile.Extension, "");
                        newName += ".dat";
                        if (!RenameFile(journalFile, newName, pPara.DriveLetter))
                        {
                            Log("Could not change extension of: " + journalFile, LogEntryType.Error);
                            return false;
                        }
                    }
                }
            }

            //insbesondere die Endungen könnten geändert worden sein, deshalb fetch again
            ejFiles = FileHelper.GetJournalFilesFromTSE(pPara.DriveLetter);

            //wurden die Dateinamen schon geändert
            if (ejFiles != null)
                foreach (var journalFile in ejFiles)
                {
                    if (journalFile != null)
                    {
                        string serialFromFile = CashregisterSerialDeterminationHelper.GetCashregisterSerial(pPara, journalFile);
                        if (string.IsNullOrEmpty(serialFromFile))
                        {
                            Log("could not determine ecr-serial. cannot rename file", LogEntryType.Error);
                        }

                        else
                        {
                            string expectedName = FileNameHelper.CreateEJALLFileName(serialFromFile);
                            Log("Expected fileName: " + expectedName, LogEntryType.Info);

                            if (journalFile.Name == expectedName)
                            {
                                Log("Name of " + journalFile.Name + " is as expected", LogEntryType.Positive);
                            }
                            else
                            {
                                Log("Name of " + journalFile.Name + " is NOT as expected", LogEntryType.Warning);

                                if (!RenameFile(journalFile, expectedName, pPara.DriveLetter))
                                    Log("could not change name of " + journalFile.Name, LogEntryType.Info);
                            }
                        }
                    }
                }

            return true;
        }

        /// <summary>
        /// CreateUniqueName runs first so that a move never lands on an existing file. Exceptions
        /// from MoveTo are caught, logged and turned into false. The path is built by plain
        /// concatenation, so it is only right when the drive string already ends with a separator.
        /// </summary>
        private bool RenameFile(FileInfo pJournalFile, string pTargetName, string pDriveLetter)
        {
            if (pJournalFile == null) throw new ArgumentNullException();
            string name = CreateUniqueName(pTargetName, pDriveLetter);
            if (string.IsNullOrEmpty(name)) throw new Exception("internal error");

            try
            {
                string oldName = pJournalFile.Name;
                string path = pDriveLetter + name;
                pJournalFile.MoveTo(path);
                Log(oldName + " moved to " + path, LogEntryType.Info);
            }
            catch (Exception e)
            {
                Log("could not rename file: " + pJournalFile + " " + e.Message, LogEntryType.Info);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the target name if no file of that name exists. Otherwise it tries numbered
        /// variants in lower case. For example, EJALL_X.dat becomes ejall_x§1.dat. If that also
        /// exists, the part before the last § is kept, giving ejall_x§2.dat. After more than 10000
        /// tries it throws.
        /// </summary>
        private static string CreateUniqueName(string pTargetName, string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pTargetName)) throw new ArgumentNullException();
            int counter = 0;
            while (true)
            {
                if (counter > 10000) break;
                FileInfo fileInfo = new FileInfo(pDriveLetter + pTargetName);
                if (!fileInfo.Exists) return pTargetName;
                counter++;
                // Underscores are removed from the extension before it is reused. The extension
                // text is then removed from the name wherever it occurs.
                string extension = fileInfo.Extension.Replace("_", "").ToLower();
                string newName = fileInfo.Name.ToLower().Replace(extension, "");
                // Splitting on § and keeping all parts but the last drops the previous counter, so
                // the numbers do not pile up as §1§2.
                var splittedName = newName.Split('§');
                if (splittedName.Length > 1)
                {
                    newName = "";
                    for (int i = 0; i < splittedName.Length - 1; i++)
                    {
                        string substring = splittedName[i];
                        newName += substring;
                    }
                }
                newName = newName + '§' + counter;
                newName += extension;

                pTargetName = newName;
            }
            throw new Exception("unable to find a unqiue name");
        }

        //max 1 Dateien pro Serial unter ejall
        private bool MultipleEJFilesExistForOneSerial(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            // IXNOVIK journals are not checked for split files.
            if (pPara.JournalMode == JournalMode.IXNOVIK)
            {
                Log("Journal mode is set to IXNOVIK. skipping", LogEntryType.Info);
                return false;
            }

            if (string.IsNullOrEmpty(pPara.DriveLetter)) throw new ArgumentNullException();

            var journalFiles = FileHelper.GetSam4SFiles(pPara.DriveLetter);
            List<string> registerSerials = new List<string>();
            if (journalFiles != null
                && journalFiles.Count > 0)
            {
                foreach (var file in journalFiles)
                {
                    if (file != null)
                    {
                        string serial = CashregisterSerialDeterminationHelper.GetCashregisterSerial(pPara, file);
                        if (string.IsNullOrEmpty(serial))
                        {
                            Log("could not retrieve serial from file: " + file.Name, LogEntryType.Warning);
                            continue;
                        }
                        if (registerSerials.Contains(serial))
                        {
                            return true;
                        }

                        registerSerials.Add(serial);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Takes its own backup before changing files, and returns without changes if the backup
        /// fails. For each file, a file with an unknown serial is deleted. A file already named as
        /// its target is skipped. If no target file exists, the file is renamed to the target name.
        /// Otherwise the file is combined into the existing target. For example, with two files of
        /// serial S and neither named as the target, the first is renamed and the second is
        /// combined into it.
        /// </summary>
        private void CombineMultipleEJALLFilesOfOneSerial(RepairParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException();
            string driveLetter = pPara.DriveLetter;
            if (string.IsNullOrEmpty(driveLetter)) throw new ArgumentNullException();


            // The file list is read once, but the target's existence is checked again for each
            // file, so a target created by an earlier rename in this loop is seen.
            var ejallFiles = FileHelper.GetJournalFilesFromTSE(driveLetter);
            if (ejallFiles == null)
            {
                Log("Nothing to combine", LogEntryType.Info);
                return;
            }

            if (!CreateBackup(pPara)) return;
            foreach (var ejFile in ejallFiles)
            {
                if (ejFile != null)
                {
                    string registerSerial;
                    string serial = CashregisterSerialDeterminationHelper.GetCashregisterSerial(pPara, ejFile);

                    if (!string.IsNullOrEmpty(serial)) registerSerial = serial;
                    else
                    {
                        Log("Deleting journalFile of unknown register", LogEntryType.Warning);
                        File.Delete(driveLetter + ejFile.Name);
                        continue;
                    }
                    string targetName = FileNameHelper.CreateEJALLFileName(registerSerial);
                    FileInfo targetFile = new FileInfo(driveLetter + targetName);

                    if (targetName.ToLower() == ejFile.Name.ToLower())
                    {
                        //gleiche Datei
                        Log("Nothing to fix in " + ejFile.Name, LogEntryType.Warning);
                        continue;
                    }
                    if (!targetFile.Exists)
                    {
                        //Datei existiert aber nur unter anderem Namen
                        RenameFile(ejFile, targetName, driveLetter);
                    }
                    else
                    {
                        //combine
                        try
                        {
                            FileHelper.CombineFiles(targetFile.FullName, ejFile.FullName);
                            Log("Files combined: " + targetFile.FullName + " and " + ejFile.FullName, LogEntryType.Positive);
                            continue;
                        }
                        catch (Exception)
                        {
                            Log("Combining files failed: " + targetFile.FullName + " and " + ejFile.FullName, LogEntryType.Error);
                            // A failed combine ends the whole loop, so the files that follow are
                            // left as they are.
                            return;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Set again on every number-progression pass and read by GetValidationResults. It holds
        /// the per-serial time and receipt ranges from the latest pass.
        /// </summary>
        private ValidationResults ValidationResults { get; set; }

        /// <summary>
        /// Loads every journal model from the drive and hands them to the progression pass, which
        /// replaces ValidationResults.
        /// </summary>
        private bool DoNumberProgressionCheck(string pDriveLetter)
        {
            var allJournalModels = GetAllJournalModelsFromTSE(pDriveLetter);

            return DoNumberProgressionCheckOnJournalFiles(allJournalModels);
        }

        /// <summary>
        /// Interprets each journal and records the newest complete register serial together with
        /// the metadata's time range and receipt number ranges. A journal without register info is
        /// recorded under an empty serial, and one without metadata is recorded with null ranges.
        /// Returns true once the list has been processed.
        /// </summary>
        private bool DoNumberProgressionCheckOnJournalFiles(List<P1P2BasedModel> pallJournalModels)
        {
            ValidationResults = new ValidationResults();
            Log("Checking number progression", LogEntryType.Info);
            if (pallJournalModels != null)
                foreach (var journalModel in pallJournalModels)
                {
                    if (journalModel != null)
                    {
                        Log("Interpreting journal", LogEntryType.Info);
                        // Subscribing before Interpret lets the owner's handler receive the status
                        // events raised while the journal is interpreted.
                        if (Owner != null) journalModel.StatusChanged += Owner.GeneralSubEventsHandler;
                        journalModel.Interpret(new InterpretationParameter());
                        DataProducerList producers = journalModel.GetAllDataProducer();

                        RegisterInfo currentRegister = producers.GetNewestCompleteCashregisterInfo();
                        JournalMetadata metadata = journalModel.JournalIndex.CreateMetadata();

                        Log("journal " + producers + " interpreted ", LogEntryType.Info);
                        Log("metadata: " + metadata, LogEntryType.Info);

                        string serial = "";
                        TimeRange timerange = null;
                        NumberRanges receiptNumberRange = null;

                        if (currentRegister != null)
                        {
                            serial = currentRegister.Serial;
                        }

                        if (metadata != null)
                        {
                            timerange = metadata.TimeRange;
                            receiptNumberRange = metadata.NumberRanges;
                        }

                        if (this.ValidationResults == null)
                        {
                            this.ValidationResults = new ValidationResults();
                        }
                        ValidationResults.AddTimeRange(serial, timerange);
                        ValidationResults.AddReceiptNumberRange(serial, receiptNumberRange);
                    }
                }
            return true;
        }

        #endregion



        #region Eventhandling

        /// <summary>
        /// Forwards the progress event's UserState text to the owner. Events without args, an owner
        /// or a user state are ignored.
        /// </summary>
        public void ProgressChangedHandler(object pSender, ProgressChangedEventArgs pE)
        {
            if (pE != null)
            {
                if (this.Owner != null)
                {
                    if (pE.UserState != null) Owner.ReportStatusIfNeccessary(pE.UserState.ToString());
                }
            }
        }






        #endregion

    }

    /// <summary>
    /// Holds the serial, completeness and ranges of one journal for display.
    /// </summary>
    public class ValidationResult
    {
        public string Serial { get; set; }
        public Ratio Completeness { get; set; }
        public TimeRange TimeRange { get; set; }
        public NumberRanges ReceiptNumberRange { get; set; }


        /// <summary>
        /// Only the serial and the time range appear in the text. Completeness and the receipt
        /// number range are not printed.
        /// </summary>
        public override string ToString()
        {
            return "Serial: " + Serial + "\n"
                  + "Zeitraum: " + TimeRange + "\n";
        }
    }
}
