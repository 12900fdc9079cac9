/*
 * Loads cash-register data from a memory-card directory, a serial port or a compressed package
 * into the temporary data directory, then integrates it into a per-register folder tree under the
 * app data directory and into the database. Load clears the temporary directory, picks a loader by
 * the parameter's medium, flags the result as already managed when a stored register has the same
 * serial, and counts the loaded files by type. Integrate takes that result and copies the files
 * into place; for media other than packages it first checks the binary programming files and
 * patches known size faults. It then stores the register and its configuration and records
 * integration metadata. The temporary directory is the hand-off between the two calls: Load fills
 * it and Integrate reads from it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.JournalModels.General;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.ConfigurationTypes;
using MiriRex.DTO.Dataloader;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;
using DALNETEC_ECRWrapper;
using DALNETEC_ComWrapper;
using log4net;
using ECRModel = Common_Journal.General.Enumerals.ECRModel;
using Manufacturer = Common_Journal.General.Enumerals.Manufacturer;

namespace DALNETEC_Core.Service
{
    public class ECRDataloaderService : AService, IDataloaderService
    {
        /// <summary>
        /// Read once, when the instance is built; PrepareECRDirectory builds every per-register
        /// path from this value, while MakeIntegrationPathRelative reads the app data directory
        /// afresh on each call.
        /// </summary>
        private readonly string mAppDataDir = AppConfigHelper.ReadDirectory(DirectoryType.AppData);
        /// <summary>
        /// Remaining attempts for the IOException retry in CopyECRDataFromSDDriveSampos. Decrements
        /// happen before any finally block runs, so one call makes up to ten attempts: the tenth
        /// failure drops it to 0 and rethrows. Every frame's finally then sets it back to 10.
        /// </summary>
        private int mRetries = 10;

        public ECRDataloaderService() : base("ECRDataLoaderService")
        {
        }

        public ECRDataloaderResultDTO Load(ECRDataloaderParameterDTO pPara)
        {
            // Runs first because LoadFromPackage takes the first subdirectory of the temporary
            // directory, so leftovers from an earlier load could be picked instead of the new
            // package.
            DirectoryHelper.FlushTemporaryDirectory();

            //start loader process
            ECRDataloaderResultDTO resultDto = LoadDataFromParameter(pPara);

            // if the cashregister already exists we overwrite settings from Database
            if (resultDto != null && resultDto.IncomingRegister != null)
            {
                string serial = resultDto.IncomingRegister.Serial;
                if (!string.IsNullOrEmpty(serial))
                {
                    // A stored register with the same serial makes
                    // CreateIntegrationResultFromLoaderResult choose UpdateExisting later, and the
                    // stored name replaces the name read from the source. A serial-port load
                    // builds a register with no serial, so it skips this lookup and always counts
                    // as new.
                    ElectronicCashRegisterDTO existingĘCR = ServiceFactory.Instance.CashRegisterService.GetBySerial(serial);
                    if (existingĘCR != null)
                    {
                        resultDto.CashRegisterIsAlreadyManaged = true;
                        resultDto.IncomingRegister.Name = existingĘCR.Name;
                    }
                }
            }

            //Count and type
            CountAndTypeFiles(resultDto);

            return resultDto;
        }

        /// <summary>
        /// Requires the loader result with its register and parameter, and throws otherwise.
        /// CreateIntegrationResultFromLoaderResult makes the ElectronicCashRegister of the returned
        /// result the same object as the loader's IncomingRegister, so later steps that change one
        /// change both.
        /// </summary>
        public IntegrationResultDTO Integrate(ECRDataloaderResultDTO pLoaderResult)
        {
            if (pLoaderResult == null)
            {
                throw new ArgumentNullException(@"pLoaderResult");
            }
            if (pLoaderResult.IncomingRegister == null)
            {
                throw new ArgumentException(@"Integration TargetECR is null");
            }
            if (pLoaderResult.Parameter == null)
            {
                throw new ArgumentException();
            }

            IntegrationResultDTO integrationResult = CreateIntegrationResultFromLoaderResult(pLoaderResult);
            if (integrationResult == null)
            {
                return null;
            }

            // Package files are only moved into the ECR data tree; their programming data is
            // neither checked nor patched.
            if (pLoaderResult.Parameter.Medium == SoftwareSwitches.ECRCommunicationMedium.Package)
            {
                CopyFilesIntoIntegrationPath(integrationResult);
            }
            else
            {
                // The check must run before copying, because its fixes rewrite files in the
                // temporary directory that CopyFilesIntoIntegrationPath then copies. A failed
                // check with at least one configuration file switches the action to
                // IgnoreConfiguration, but the files are still copied.
                CheckProgrammingData(integrationResult);
                if (integrationResult.ValidationResult != null &&
                    pLoaderResult.AmountConfigurationFiles > 0 &&
                    !integrationResult.ValidationResult.AllFilesOk)
                {
                    integrationResult.IntegrationAction = IntegrationAction.IgnoreConfiguration;
                }
                CopyFilesIntoIntegrationPath(integrationResult);
            }

            // Runs after the copy step because it reads IntegrationSuccessfull, which that step
            // sets.
            WriteIntegrationMetadata(integrationResult);

            // Copying ECR.xml back to the source is best effort: any exception is dropped, and the
            // integration result is still returned.
            try
            {
                WriteECRMeatadataToSDCard(integrationResult);
            }
            catch (Exception)
            {
            }

            if (integrationResult.ElectronicCashRegister != null)
            {
                // Reloads the register by serial so the caller gets the version held by
                // CashRegisterService after the store step.
                integrationResult.ElectronicCashRegister = ServiceFactory.Instance.CashRegisterService.GetBySerial(integrationResult.ElectronicCashRegister.Serial);
            }

            return integrationResult;
        }

        /// <summary>
        /// Copies ECR.xml from the register's folder back to where the data was loaded from,
        /// overwriting any copy there. The source path is the app data directory, a backslash, the
        /// register's FilesystemPath and "/ECR.xml". The target comes from OriginalSource, which
        /// only LoadFromDirectorySD sets.
        /// </summary>
        private static void WriteECRMeatadataToSDCard(IntegrationResultDTO pIntegrationResult)
        {
            //only write if all informations available
            if (pIntegrationResult == null ||
                pIntegrationResult.LoaderResult == null ||
                pIntegrationResult.ElectronicCashRegister == null ||
                string.IsNullOrEmpty(pIntegrationResult.ElectronicCashRegister.FilesystemPath))
            {
                return;
            }

                string appPath = AppConfigHelper.ReadDirectory(DirectoryType.AppData);
                string ecrPath = pIntegrationResult.ElectronicCashRegister.FilesystemPath;
                var originalFileInfo = new FileInfo(appPath + @"\" + ecrPath + "/ECR.xml");
                if (originalFileInfo.Exists)
                {
                    string targetPath = pIntegrationResult.LoaderResult.OriginalSource + @"\ECR.xml";
                    File.Copy(originalFileInfo.FullName, targetPath, true);
                }
            
        }

        /// <summary>
        /// Stamps the date, then persists a record unless the integration failed and the register
        /// is unknown. A success is always recorded, and so is a failed attempt for a register that
        /// CashRegisterService already knows.
        /// </summary>
        private static void WriteIntegrationMetadata(IntegrationResultDTO pIntegrationResult)
        {
            pIntegrationResult.IntegrationDate = DateTime.Now;
            if (!pIntegrationResult.IntegrationSuccessfull && !ServiceFactory.Instance.CashRegisterService.CashRegisterExists(pIntegrationResult.ElectronicCashRegister))
            {
                return;
            }

            // Package integrations never set IntegrationPath, so for them the register's
            // FilesystemPath is stored instead.
            if (string.IsNullOrEmpty(pIntegrationResult.IntegrationPath))
            {
                pIntegrationResult.IntegrationPath = pIntegrationResult.ElectronicCashRegister.FilesystemPath;
            }
            DaoFactory.Instance.IntegrationResult.Create(pIntegrationResult);
        }

        /// <summary>
        /// Any exception in either copy path is logged as a warning and only clears the success
        /// flag. Integrate therefore still writes metadata and returns a result rather than
        /// propagating the error. Success is set only when no exception occurred.
        /// </summary>
        private void CopyFilesIntoIntegrationPath(IntegrationResultDTO pIntegrationResult)
        {
            if (pIntegrationResult.LoaderResult.Parameter.Medium == SoftwareSwitches.ECRCommunicationMedium.Package)
            {
                try
                {
                    CopyTemporaryDirectoryToECRData(pIntegrationResult.LoaderResult);
                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                    pIntegrationResult.IntegrationSuccessfull = false;
                    return;
                }
            }
            else
            {
                try
                {
                    DoIntegrationOfSDCardData(pIntegrationResult);
                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                    pIntegrationResult.IntegrationSuccessfull = false;
                    return;
                }
            }

            pIntegrationResult.IntegrationSuccessfull = true;
        }

        /// <summary>
        /// The action depends solely on the flag Load set from the serial lookup: UpdateExisting
        /// when a stored register matched, otherwise CreateNew.
        /// </summary>
        private static IntegrationResultDTO CreateIntegrationResultFromLoaderResult(ECRDataloaderResultDTO pLoaderResult)
        {
            return new IntegrationResultDTO()
            {
                LoaderResult = pLoaderResult,
                ElectronicCashRegister = pLoaderResult.IncomingRegister,
                IntegrationAction = pLoaderResult.CashRegisterIsAlreadyManaged 
                ? IntegrationAction.UpdateExisting 
                : IntegrationAction.CreateNew
            };
        }

        /// <summary>
        /// For a memory card, an explicit Path wins; with no path, the device reported by the
        /// communication device service is read. Any other medium value throws
        /// ArgumentOutOfRangeException. The parameter is attached to the result because Integrate
        /// and the fix-up methods branch on its Medium.
        /// </summary>
        private ECRDataloaderResultDTO LoadDataFromParameter(ECRDataloaderParameterDTO pPara)
        {
            var resultDTO = new ECRDataloaderResultDTO();

            //switching by medium, to retrieve configurations and protocols
            switch (pPara.Medium)
            {
                case SoftwareSwitches.ECRCommunicationMedium.SDCard:
                    {
                        if (!string.IsNullOrEmpty(pPara.Path))
                        {
                            resultDTO = this.LoadFromDirectorySD(pPara.Path);
                        }
                        else
                        {
                            resultDTO = this.LoadFromSDCard();
                        }
                    }
                    break;
                case SoftwareSwitches.ECRCommunicationMedium.COMPort:
                    resultDTO = LoadFromSerialPort(pPara.ECRModel);
                    break;
                case SoftwareSwitches.ECRCommunicationMedium.Package:
                    resultDTO = LoadFromPackage(pPara.Path);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            resultDTO.Parameter = pPara;

            return resultDTO;
        }

        /// <summary>
        /// Classifies by substring of the lower-cased full path, not by extension, and the first
        /// match wins. A file named "a.ejx" or any file under a folder whose name contains ".ej"
        /// counts as a journal. "initfile.ini" is only reached when neither earlier test matched.
        /// Counts are added to the existing values, and a null list leaves them unchanged.
        /// </summary>
        private static void CountAndTypeFiles(ECRDataloaderResultDTO pResult)
        {
            if (pResult.FileInfosFiles != null)
            {
                foreach (FileInfo fileInfo in pResult.FileInfosFiles)
                {
                    if (fileInfo.FullName.ToLower().Contains(".ej"))
                    {
                        pResult.AmountJournalFiles ++;
                    }
                    else if (fileInfo.FullName.ToLower().Contains(".ecr") || fileInfo.FullName.ToLower().Contains(".bin"))
                    {
                        pResult.AmountConfigurationFiles ++;
                    }
                    else if (fileInfo.FullName.ToLower().Contains("initfile.ini"))
                    {
                        pResult.AmountECRMetadata ++;
                    }
                    else
                    {
                        pResult.AmountOtherFiles ++;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the temporary subfolder named after the serial into the manufacturer folder under
        /// ECR data, then empties the temporary directory. The serial is checked first so that a
        /// value like "..\other" cannot resolve outside the temporary directory.
        /// </summary>
        private static void CopyTemporaryDirectoryToECRData(ECRDataloaderResultDTO pLoaderResult)
        {
            string targetDirectory = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);
            string ecrDataDir = AppConfigHelper.ReadDirectory(DirectoryType.ECRData);
            ecrDataDir += @"\" + pLoaderResult.IncomingRegister.Model.Manufacturer;
            string temporaryBaseDirectory = targetDirectory;
            targetDirectory += @"\" + pLoaderResult.IncomingRegister.Serial;
            EnsurePathInsideDirectory(targetDirectory, temporaryBaseDirectory);
            DirectoryHelper.CopyDirectoryRecursive(targetDirectory, ecrDataDir);
            DirectoryHelper.FlushTemporaryDirectory();
        }

        /// <summary>
        /// Files are copied before the register is stored: the copy sets IntegrationPath from the
        /// register's model and serial, and CreateUpdateCashregister then overwrites
        /// FilesystemPath.
        /// </summary>
        private void DoIntegrationOfSDCardData(IntegrationResultDTO pResult)
        {
            CopyFilesToCashregisterDir(pResult);
            CreateUpdateCashregister(pResult);    
        }

        /// <summary>
        /// With no configuration files, returns a fresh, unfilled result without calling the
        /// driver. Driver errors are logged and rethrown so that CheckProgrammingData's handler
        /// records a failed interpretation.
        /// </summary>
        private ProgrammingConsistencyCheckResultDTO DoConsistencyCheckOfProgrammingData(IntegrationResultDTO pResult)
        {
            var loaderResult = pResult.LoaderResult;
            var checkResult = new ProgrammingConsistencyCheckResultDTO();
            if (loaderResult.AmountConfigurationFiles > 0)
            {
                try
                {
                    checkResult = DriverFactory.Instance.CheckBinaryFileConsistency(pResult.ElectronicCashRegister);
                }
                catch (Exception ex)
                {   
                    Log.Error(ex);
                    throw;
                }
            }
            return checkResult;
        }


        /// <remarks>!Fixups must be written to file before running this method! files will be read from folder</remarks>
        private void CheckProgrammingData(IntegrationResultDTO pResult)
        {
            // While the check runs, FilesystemPath points at the loader's temporary directory,
            // relative to app data, so the driver and ReadFromBinaries read the freshly loaded
            // files. The finally block restores the previous path even on error. The check runs
            // twice: once inside DoProgrammingDataFixes to find faults, and again here so the
            // result reflects the patched files. The configuration is read only when every file
            // passes.
            if (pResult.LoaderResult.AmountConfigurationFiles > 0)
            {
                var preCheckPath = pResult.ElectronicCashRegister.FilesystemPath;
                try
                {
                    pResult.ElectronicCashRegister.FilesystemPath = MakeIntegrationPathRelative(pResult.LoaderResult.ActualDirectory);

                    DoProgrammingDataFixes(pResult);

                    pResult.ValidationResult = DoConsistencyCheckOfProgrammingData(pResult);
                    if (pResult.ValidationResult != null)
                    {
                        if (pResult.ValidationResult.AllFilesOk)
                        {
                            //get paymentmode assignment from obtained ECR data
                            pResult.ElectronicCashRegister.Configuration = ServiceFactory.Instance.ECRConfigurationService.ReadFromBinaries(pResult.ElectronicCashRegister, true);
                            pResult.ValidationResult.SetInterpretationResult(true);
                        }
                    }
                    else
                    {
                        Console.WriteLine(@"asd");
                    }
                }
                catch (Exception e)
                {
                    // A failure before any result exists still leaves a non-null ValidationResult,
                    // marked as not interpreted, for Integrate to inspect.
                    if (pResult.ValidationResult == null)
                    {
                        pResult.ValidationResult = new ProgrammingConsistencyCheckResultDTO();
                    }

                    pResult.ValidationResult.SetInterpretationResult(false);
                    Log.Warn(@"ConsistencyCheck of programming data failed.", e);
                }
                finally
                {
                    //revert filesystempath change
                    pResult.ElectronicCashRegister.FilesystemPath = preCheckPath;
                }
            }
        }

        /// <summary>
        /// Patches are written straight to disk, so the second check in CheckProgrammingData sees
        /// the changed files. Models without a case are left unpatched.
        /// </summary>
        private void DoProgrammingDataFixes(IntegrationResultDTO pResult)
        {
            pResult.ValidationResult = DoConsistencyCheckOfProgrammingData(pResult);
            if (pResult.ValidationResult.AllFilesOk)
            {
                return;
            }

            switch (pResult.ElectronicCashRegister.Model.AsEnum)
            {
                case ECRModel.NFA1880:
                    DoProgramFileFixes1880(pResult);
                    break;
                case ECRModel.NFA1280:
                    DoProgramFileFixes1280(pResult);
                    break;
                case ECRModel.NFA1810:
                    DoProgramFileFixes1810(pResult);
                    break;
                case ECRModel.NFA120:
                    DoProgramFileFixes120(pResult);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only an initialisation file with a size mismatch and a length of exactly 404 bytes is
        /// cropped to 403 and rewritten; any other length is left as is.
        /// </summary>
        private static void DoProgramFileFixes120(IntegrationResultDTO pResult)
        {
            foreach (ECRBinaryConfigurationFile file in pResult.ValidationResult.FilesChecked)
            {
                if ((file.Type == SoftwareSwitches.ECRConfigurationFileType.Initialisation) && (file.Validation.SizeMatch == false) &&
                    (file.File.Length == 404))
                {
                    file.CropToLength(403);
                    file.WriteFile();
                }
            }
        }

        /// <summary>
        /// An initialisation file that failed validation, had its size validated and mismatched,
        /// and is exactly 3228 bytes is replaced with the same-named template from the
        /// Init/1810/2.10/ folder. That folder is resolved against the process's current directory.
        /// </summary>
        private static void DoProgramFileFixes1810(IntegrationResultDTO pResult)
        {
            foreach (ECRBinaryConfigurationFile file in pResult.ValidationResult.FilesChecked)
            {
                if (!file.Validation.AllSuccess &&
                    (file.Type == SoftwareSwitches.ECRConfigurationFileType.Initialisation) &&
                    (file.Validation.SizeValidated) && (file.Validation.SizeMatch == false) &&
                    (file.File.Length == 3228))
                {
                    CopyInitTempalteTo(file.File.Name, @"Init/1810/2.10/", pResult.LoaderResult.ActualDirectory);
                }
            }
        }

        /// <summary>
        /// Applies only to memory-card loads. A file whose size difference to its target is -1 gets
        /// one empty byte appended and is rewritten. Each file has its own try block, so an error
        /// on one is logged and the rest are still processed.
        /// </summary>
        private static void DoProgramFileFixes1280(IntegrationResultDTO pResult)
        {
            foreach (ECRBinaryConfigurationFile file in pResult.ValidationResult.FilesChecked)
            {
                try
                {
                    if (file.Validation.AllSuccess)
                    {
                        continue;
                    }

                    //files from sd card are often one byte too short
                    if (pResult.LoaderResult.Parameter.Medium == SoftwareSwitches.ECRCommunicationMedium.SDCard &&
                        (file.Validation.SizeMatch == false) &&
                        file.Validation.SizeDifferenceToTargetSize == -1)
                    {
                        file.SetBytePointerToEnd();
                        file.ForwardBytePointer(1);
                        file.AddEmptyByte();
                        file.WriteFile();
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Applies only to memory-card loads. Initialisation files of exactly 3516 bytes with a
        /// validated size mismatch are swapped for the Init/1880/2.12/ template. Configuration
        /// files with any validated mismatch lose exactly one trailing byte whatever the actual
        /// difference, so a 1001-byte file becomes 1000 bytes.
        /// </summary>
        private static void DoProgramFileFixes1880(IntegrationResultDTO pResult)
        {
            if (pResult.LoaderResult.Parameter.Medium == SoftwareSwitches.ECRCommunicationMedium.SDCard)
            {
                foreach (ECRBinaryConfigurationFile file in pResult.ValidationResult.FilesChecked)
                {
                    if (file.Type == SoftwareSwitches.ECRConfigurationFileType.Initialisation)
                    {
                        if ((file.Validation.SizeValidated) && (file.Validation.SizeMatch == false) &&
                            (file.File.Length == 3516))
                        {
                            //VTOTEXT is not existing in default templates
                            CopyInitTempalteTo(file.File.Name, @"Init/1880/2.12/", pResult.LoaderResult.ActualDirectory);
                        }
                    }
                    else if (file.Type == SoftwareSwitches.ECRConfigurationFileType.Configuration)
                    {
                        if ((file.Validation.SizeValidated) && (file.Validation.SizeMatch == false))
                        {
                            //1880 config files often one byte to long
                            file.CropToLength((int) file.File.Length - 1);
                            file.WriteFile();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Paths are joined by plain concatenation, so the template path needs a trailing
        /// separator. For example, target "C:\tmp" and name "X.BIN" copy from
        /// "Init/1810/2.10/X.BIN" to "C:\tmp\PRGMODE\X.BIN", overwriting it. File.Copy does not
        /// create folders, so the target PRGMODE folder must already exist.
        /// </summary>
        private static void CopyInitTempalteTo(string pName, string pPathToInitializationTemplate, string pTargetDir, bool pToPrgModeSubDir = true)
        {
            if (pToPrgModeSubDir)
            {
                pTargetDir += @"\PRGMODE\";    
            }

            string templateFilePath =  pPathToInitializationTemplate;
            File.Copy(templateFilePath + pName, pTargetDir + pName, true);
        }

        /// <summary>
        /// Copies the whole temporary directory into a new timestamped Integrations folder, then
        /// collects journal files into the register's Journals folder. The first manufacturer
        /// branch also mirrors programming folders into latestConfig; other manufacturers get only
        /// the raw copy. IntegrationPath ends up relative to app data.
        /// </summary>
        private void CopyFilesToCashregisterDir(IntegrationResultDTO pResult)
        {
            if (pResult == null)
            {
                throw new ArgumentNullException(@"pResult");
            }
            if (pResult.LoaderResult == null)
            {
                throw new ArgumentException();
            }

            var integrationDirectory = PrepareIntegrationDirectory(pResult.ElectronicCashRegister);
            string temporaryDirectory = pResult.LoaderResult.ActualDirectory;
            string integrationDir = integrationDirectory;
            DirectoryHelper.CopyDirectoryRecursive(temporaryDirectory, integrationDir, false, null, false, false);

            var ecrDir = PrepareECRDirectory(pResult.ElectronicCashRegister);
            Manufacturer manufacturer = pResult.ElectronicCashRegister.Model.Manufacturer;
            if (manufacturer == Manufacturer.Casio)
            {
                CopyJournalFilesToJournalContainer_IXNOVIK(integrationDirectory, ecrDir);
                string latestConfigDir = PreparelatestConfigDirectoy(ecrDir);
                CopyConfigToLatestConfigDir(integrationDirectory, latestConfigDir);
            }
            else if (manufacturer == Manufacturer.Sam4s)
            {
                try
                {
                    CopyJournalFilesToJournalContainer_Sam4s(integrationDirectory, ecrDir);
                }
                catch (Exception)
                {
                    throw;
                }
            }

            try
            {
                pResult.IntegrationPath = MakeIntegrationPathRelative(integrationDirectory);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only direct subfolders whose last backslash-separated segment contains "prginit" or
        /// "prgmode", in any case, are copied. An empty argument returns without copying.
        /// </summary>
        private static void CopyConfigToLatestConfigDir(string pFromDir, string pToDir)
        {
            if (String.IsNullOrEmpty(pFromDir) || String.IsNullOrEmpty(pToDir))
            {
                return;
            }
            string[] dirs = Directory.GetDirectories(pFromDir);
            foreach (var dir in dirs)
            {
                if (String.IsNullOrEmpty(dir))
                {
                    continue;
                }
                string[] splittedDir = dir.Split('\\');
                string folderName = splittedDir[splittedDir.Length - 1];
                if(folderName.ToLower().Contains("prginit") || folderName.ToLower().Contains("prgmode"))
                    DirectoryHelper.CopyDirectoryRecursive(dir, pToDir, false, new List<string>(), false, true);
            }
        }

        /// <summary>
        /// Creates the folder when missing; existing contents are kept.
        /// </summary>
        private static string PreparelatestConfigDirectoy(string pECRDir)
        {
            string latestPath = pECRDir + @"\latestConfig";
            if(Directory.Exists(latestPath)==false)
                Directory.CreateDirectory(latestPath);
            return latestPath;
        }


        /// <summary>
        /// Scans only direct subfolders whose full path contains "ixnovik" in any case, and takes
        /// their ".ej" files without recursing. Names containing "$" are skipped, and a file with
        /// the same name in Journals is overwritten.
        /// </summary>
        private static void CopyJournalFilesToJournalContainer_IXNOVIK(string pIntegrationDirectory, string pECRDir)
        {
            if (String.IsNullOrEmpty(pIntegrationDirectory))
            {
                throw new ArgumentNullException(@"pIntegrationDirectory");
            }
            if (String.IsNullOrEmpty(pECRDir))
            {
                throw new ArgumentNullException(@"pECRDir");
            }

            string targetDir = PrepareJournalContainerDirectory(pECRDir);

            var sdFiles = new List<FileInfo>();
            string[] dirs = Directory.GetDirectories(pIntegrationDirectory);
            foreach (var dir in dirs)
            {
                //special filenames
                if (!String.IsNullOrEmpty(dir) && dir.ToLower().Contains("ixnovik"))
                {
                    //5. 480 EJbinaryFile
                    string[] files = Directory.GetFiles(dir);
                    foreach (var file in files)
                    {
                        if (String.IsNullOrEmpty(file))
                        {
                            continue;
                        }
                        var fileInfo = new FileInfo(file);
                        if (fileInfo.Extension.ToLower() == ".ej")
                        {
                            sdFiles.Add(fileInfo);
                        }
                    }
                }
            }

            foreach (var sdFile in sdFiles)
            {
                if(!sdFile.Name.Contains("$"))
                    File.Copy(sdFile.FullName, targetDir + @"\" + sdFile.Name, true);
            }
        }

        /// <summary>
        /// Scans the integration directory itself as well as its direct subfolders. The root is
        /// appended last, so when the same file name appears in several places, the root's copy is
        /// the one left in Journals. IsEJFile alone decides which files count.
        /// </summary>
        private void CopyJournalFilesToJournalContainer_Sam4s(string pIntegrationDirectory, string pECRDir)
        {
            if (String.IsNullOrEmpty(pIntegrationDirectory))
            {
                throw new ArgumentNullException(@"pIntegrationDirectory");
            }
            if (String.IsNullOrEmpty(pECRDir))
            {
                throw new ArgumentNullException(@"pECRDir");
            }

            string targetDir = PrepareJournalContainerDirectory(pECRDir);

            var journals = new List<FileInfo>();
            var directories = Directory.GetDirectories(pIntegrationDirectory).ToList();
            directories.Add(pIntegrationDirectory);
            foreach (var dir in directories)
            {
                //special filenames
                if (!String.IsNullOrEmpty(dir))
                {
                    //5. 480 EJbinaryFile
                    var files = Directory.GetFiles(dir);
                    foreach (var file in files)
                    {
                        if (String.IsNullOrEmpty(file))
                        {
                            continue;
                        }
                        var fileInfo = new FileInfo(file);
                        if (JournalFileDeterminationHelper.IsEJFile(fileInfo))
                        {
                            journals.Add(fileInfo);
                        }
                    }
                }
            }

            foreach (var sdFile in journals)
            {
                if(sdFile!=null)
                    File.Copy(sdFile.FullName, targetDir + @"\" + sdFile.Name, true);
            }
        }

        private static string PrepareJournalContainerDirectory(string pECRRoot)
        {
            string ejJournalDir = pECRRoot + @"\Journals";
            if (!Directory.Exists(ejJournalDir))
            {
                Directory.CreateDirectory(ejJournalDir);
            }
            return ejJournalDir;
        }

        /// <summary>
        /// FilesystemPath is reset to the absolute per-register folder built from the incoming
        /// register. It is made relative only inside UpdateCashregisterConfiguration, which does so
        /// only when a configuration exists, before the register is stored.
        /// </summary>
        private void CreateUpdateCashregister(IntegrationResultDTO pResult)
        {
            if (pResult == null)
            {
                throw new ArgumentNullException(@"pResult");
            } 
            pResult.IntegrationDate = DateTime.Now;
            pResult.ElectronicCashRegister.LastDataIntegration = DateTime.Now;
            pResult.ElectronicCashRegister.FilesystemPath = PrepareECRDirectory(pResult.LoaderResult.IncomingRegister);
            UpdateCashregisterConfiguration(pResult);            
            ServiceFactory.Instance.CashRegisterService.Store(pResult.ElectronicCashRegister);            
        }

        /// <summary>
        /// A configuration exists only when CheckProgrammingData found all files valid. Each
        /// integration creates a new configuration record linked to the register and tagged with
        /// the load medium.
        /// </summary>
        private void UpdateCashregisterConfiguration(IntegrationResultDTO pResult)
        {
            var newConfig = pResult.ElectronicCashRegister.Configuration;
            if (newConfig != null)
            {
                newConfig.BelongsToCashregister = pResult.ElectronicCashRegister;
                // Must run before the next statement rewrites FilesystemPath; otherwise the
                // already relative path would be converted a second time.
                newConfig.RelativePathToOriginalFiles = MakeIntegrationPathRelative(pResult.ElectronicCashRegister.FilesystemPath);
                newConfig.ECRCommunicationMedium = pResult.LoaderResult.Parameter.Medium;
                pResult.ElectronicCashRegister.FilesystemPath = MakeIntegrationPathRelative(pResult.ElectronicCashRegister.FilesystemPath);

                if (pResult.IntegrationAction == IntegrationAction.UpdateExisting)
                {
                    try
                    {
                        // Colour carry-over is optional: a failure here is logged at info level
                        // and the new configuration is stored without old colours.
                        var oldConfig = (ECRConfigurationDTO)DaoFactory.Instance.ConfigurationDao.GetLastConfiguration(pResult.ElectronicCashRegister);
                        if (oldConfig != null)
                        {
                            newConfig = UseOldColorsOnCurrentConfiguration(oldConfig, newConfig);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Info(ex);
                    }
                }

                DaoFactory.Instance.ConfigurationDao.Create(newConfig);
            }
        }

        /// <summary>
        /// Copies colours by list position, not by department identity, and changes and returns the
        /// object passed as pConfigWithoutColors. With 5 old and 8 new departments, indexes 0 to 4
        /// take the old colours, and the loop returns at index 5, leaving 5 to 7 unchanged.
        /// </summary>
        private ECRConfigurationDTO UseOldColorsOnCurrentConfiguration(ECRConfigurationDTO pConfigWithColors, ECRConfigurationDTO pConfigWithoutColors)
        {
            for (int i = 0; i < pConfigWithoutColors.DepartmentConfiguration.Departments.Count; i++)
            {
                if (pConfigWithColors.DepartmentConfiguration.Departments.Count <= i)
                {
                    //if the current count of departments exceeds the count of the new data, it usualy means something went wrong.
                    //unless there is a purpose that ecr does not deliver prog-data consistent to journal-data
                    return pConfigWithoutColors;
                }

                pConfigWithoutColors.DepartmentConfiguration.Departments[i].DepartmentColor =
                    pConfigWithColors.DepartmentConfiguration.Departments[i].DepartmentColor;
            }

            return pConfigWithoutColors;
        }

        private string MakeIntegrationPathRelative(string pIntegrationDirectory)
        {
            //absolute to relative: eg: c:\\temp\\documents -> \temp\documents
            return DirectoryHelper.MakePathRelativeTo(pIntegrationDirectory, AppConfigHelper.ReadDirectory(DirectoryType.AppData));
        }

        /// <summary>
        /// Throws when the package file is missing. Otherwise it unpacks into the temporary
        /// directory and loads from its first subdirectory; with no subdirectory, dirs[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        private ECRDataloaderResultDTO LoadFromPackage(string pPathPortFile)
        {
            var zipFile = pPathPortFile;
            if (!File.Exists(zipFile))
            {
                throw new Exception(@"ECR-Package does not exist");
            }

            string unpackDir = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);

            ServiceFactory.Instance.CompressionService.Uncompress(zipFile, unpackDir, @"");

            var dirs = Directory.GetDirectories(unpackDir);
            string firstDir = dirs[0];

            return LoadFromDirectoryECRPackage(firstDir + "\\");
        }

        /// <summary>
        /// When the register cannot be identified, the error is logged and an empty result is
        /// returned; Integrate then rejects it because IncomingRegister is null. No file list is
        /// set, so every count stays zero, and ActualDirectory is the temporary root rather than
        /// the package subfolder.
        /// </summary>
        private static ECRDataloaderResultDTO LoadFromDirectoryECRPackage(string pDir)
        {
            var result = new ECRDataloaderResultDTO();

            try
            {
                //determine serial to match  ecr before copying file
                result.IncomingRegister = ServiceFactory.Instance.CashRegisterService.GetByDirectory(pDir, false);
            }
            catch (Exception ex)
            {
                Log.Error(@"Error while Loading ECR from directory", ex);
                return new ECRDataloaderResultDTO();
            }

            result.ActualDirectory = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);

            return result;
        }

        /// <summary>
        /// Copies INITFILE.INI and ECR.XML from the source root, journal files from subfolders
        /// containing "IXNOVIK" (case-sensitive here), and the contents of PRGINIT and PRGMODE. It
        /// returns FileInfos for every copied file.
        /// </summary>
        private List<FileInfo> CopyECRDataFromSDDriveSampos(string pFromDir, string pToDir, int pSDCardNumber = 0)
        {
            Log.Info("copyieing cashregister-files to local filesystem");
            var resultFiles = new List<FileInfo>();

            // Only the target path is normalised to backslashes; the source path is used as given.
            pToDir = pToDir.Replace("/", @"\");
            string initMetaFileDest = pToDir + @"\";
            pFromDir = pFromDir + @"\";

            try
            {
                if (!Directory.Exists(pToDir))
                {
                    Directory.CreateDirectory(pToDir);
                }
                //copy initfile and ecr.xml
                if (File.Exists(pFromDir + @"INITFILE.INI"))
                {
                    File.Copy(pFromDir + @"INITFILE.INI", initMetaFileDest + @"INITFILE.INI", true);
                    resultFiles.Add(new FileInfo(initMetaFileDest + @"INITFILE.INI"));
                }
                if (File.Exists(pFromDir + @"ECR.XML"))
                {
                    File.Copy(pFromDir + @"ECR.XML", initMetaFileDest + @"ECR.XML", true);
                    resultFiles.Add(new FileInfo(initMetaFileDest + @"ECR.XML"));
                }

                //copy protocolls
                string[] dirs = Directory.GetDirectories(pFromDir);
                foreach (var dir in dirs)
                {
                    //special filenames
                    if (dir.Contains("IXNOVIK"))
                    {
                        //5. 480 EJbinaryFile
                        string[] files = Directory.GetFiles(dir);
                        foreach (var file in files)
                        {
                            var fileInfo = new FileInfo(file);

                            // The new name is built from the last-write date without zero padding.
                            // With card number 3, a file written on day 7 of month 4 of year Y
                            // becomes "SD3_Y_4_7.ej". Two files written on the same day share a
                            // name, and the later copy overwrites the earlier one.
                            string nameString = fileInfo.LastWriteTime.Year + "_" + fileInfo.LastWriteTime.Month + "_" + fileInfo.LastWriteTime.Day + ".ej";
                            // The card number is taken once, from the first IXNOVIK file, and is
                            // reused for every later file and for any retry.
                            if (pSDCardNumber == 0)
                            {
                                pSDCardNumber = GetSDCardNumberFromJournalFilename(fileInfo.Name);
                            }
                            nameString = @"SD" + pSDCardNumber + "_" + nameString;
                            string pTargetPath = pToDir + @"\" + fileInfo.Directory.Name + @"\" + nameString;

                            var targetFileInfo = new FileInfo(pTargetPath);
                            // A target path without a usable folder aborts the whole copy instead
                            // of skipping the file.
                            if (targetFileInfo.Directory == null || string.IsNullOrEmpty(targetFileInfo.DirectoryName))
                            {
                                throw new Exception(@"Fehler bei der Integration");
                            }
                            else if (!targetFileInfo.Directory.Exists)
                            {
                                Directory.CreateDirectory(targetFileInfo.DirectoryName);
                            }

                            File.Copy(file, pTargetPath, true);
                            resultFiles.Add(new FileInfo(pTargetPath));
                        }
                    }
                }

                //copy prog data
                string pathToPrgInit = pFromDir + @"PRGINIT";
                if (Directory.Exists(pathToPrgInit))
                {
                    resultFiles.AddRange(DirectoryHelper.CopyDirectoryRecursive(pathToPrgInit, pToDir, true, new List<string>(), true, true));
                }
                string pathToPrgMode = pFromDir + @"PRGMODE";
                if (Directory.Exists(pathToPrgMode))
                {
                    resultFiles.AddRange(DirectoryHelper.CopyDirectoryRecursive(pathToPrgMode, pToDir, true, new List<string>(), true, true));
                }
                return resultFiles;
            }
            catch (IOException ex)
            {
                // A recursive retry keeps the card number already found, so the renamed files stay
                // consistent across attempts.
                mRetries--;
                Log.Error(ex);
                if (mRetries > 0)
                {                    
                    return CopyECRDataFromSDDriveSampos(pFromDir, pToDir,pSDCardNumber);
                }
                else
                {
                    throw;
                }
            }
            catch (Exception ex)
            {
                Log.Error(@"copying of cashregisterfiles failed", ex);
                throw;
            }
            finally
            {
                mRetries = 10;
            }
        }


        /// <summary>
        /// Takes the text before the first underscore and removes "SD". For example, "SD12_x.ej"
        /// gives "12" and then 12. A result of 0 leaves the caller's number unset, so the next file
        /// is parsed again.
        /// </summary>
        private int GetSDCardNumberFromJournalFilename(string pName)
        {
            var splitted = pName.Split('_');
            string numberString = splitted[0].Replace(@"SD","");
           return (int) ConvertHelper.StringToDecimal(numberString);
        }

        /// <summary>
        /// Asks the communication device service for the card's location and loads from it as a
        /// directory.
        /// </summary>
        private ECRDataloaderResultDTO LoadFromSDCard()
        {
            string sdCardDevice = ServiceFactory.Instance.CommunicationDeviceService.GetSDCardDevice();

            return LoadFromDirectorySD(sdCardDevice);
        }
            

        /// <summary>
        /// Records OriginalSource so that ECR.xml can later be written back. Unlike the package
        /// loader, it rethrows lookup errors. Both manufacturer branches copy the whole source tree
        /// into the temporary directory. The register's FilesystemPath then points at that
        /// temporary directory, relative to app data, which is what CheckProgrammingData saves and
        /// restores.
        /// </summary>
        private ECRDataloaderResultDTO LoadFromDirectorySD(string pDir)
        {
            var result = new ECRDataloaderResultDTO
            {
                OriginalSource = pDir
            };


            try
            {
                result.IncomingRegister = ServiceFactory.Instance.CashRegisterService.GetByDirectory(pDir, false);
            }
            catch (Exception ex)
            {
                Log.Error(@"Error while Loading ECR from directory", ex);
                throw;
            }

            //copy all exisitng files to temp
            string appPath = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);

            if (result.IncomingRegister.Model.Manufacturer == Manufacturer.Casio)
            {
                //copy all exisitng files
                result.FileInfosFiles = DirectoryHelper.CopyDirectoryRecursive(pDir, appPath);
            }
            else
            {
                result.FileInfosFiles = DirectoryHelper.CopyDirectoryRecursive(pDir, appPath);
            }

            result.ActualDirectory = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);

            result.IncomingRegister.FilesystemPath = MakeIntegrationPathRelative(result.ActualDirectory);

            return result;
        }

        /// <summary>
        /// The port is set at 19200 baud only when detection is not Auto and a non-zero port is
        /// configured; otherwise the driver's current setting is used. The register is built from
        /// the model alone, with no serial.
        /// </summary>
        private static ECRDataloaderResultDTO LoadFromSerialPort(ECRModel pModel)
        {
            Log.Info(@"tryieing to load from serial port");
            var result = new ECRDataloaderResultDTO();
            //connect

            DeviceConfigurationDTO deviceConfiguration = ServiceFactory.Instance.SoftwareConfigurationService.GetSoftwareConfiguration().DeviceConfiguration;
            if (deviceConfiguration.SerialPortDetection != ECRConfigurationSwitches.ManualAuto.Auto && deviceConfiguration.SerialPort != 0)
            {
                ComDriverFactory.Instance.SetComport(deviceConfiguration.SerialPort,19200);
            }

            result.FileInfosFiles = ComDriverFactory.Instance.DownloadAllFiles();
            result.IncomingRegister = new ElectronicCashRegisterDTO
            {
                Model = new ECRModelDTO
                {
                    AsEnum = pModel
                }
            };

            result.ActualDirectory = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData);

            return result;
        }

        /// <summary>
        /// Needs a model with a known manufacturer and a non-blank serial. The folder name uses the
        /// "u" pattern on local time with colons replaced, giving the form "yyyy-MM-dd HH_mm_ssZ".
        /// Two integrations in the same second therefore share one folder.
        /// </summary>
        private string PrepareIntegrationDirectory(ElectronicCashRegisterDTO pCashregister)
        {
            if (pCashregister.Model == null || pCashregister.Model.Manufacturer == Manufacturer.Undetermined)
            {
                throw new Exception(@"could not prepare integrationdirectory because of unknown model");
            }
            if (string.IsNullOrWhiteSpace(pCashregister.Serial))
            {
                throw new Exception(@"could not prepare integrationdirectory because of unknown serial");
            }

            string dir = PrepareECRDirectory(pCashregister);

            //create subdiretory for integration, possible name is ewxistent
            dir += @"\Integrations";
            string crName = @"" + DateTime.Now.ToString(@"u", DateTimeFormatInfo.InvariantInfo).Replace(@":", @"_");
            dir = dir + @"\" + crName;

            //creating directory
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        /// <summary>
        /// Builds app data\ECRData\manufacturer\serial, checks that the serial stays inside the
        /// manufacturer folder, creates the folder when missing, and returns the absolute path.
        /// </summary>
        private string PrepareECRDirectory(ElectronicCashRegisterDTO pCashregister)
        {
            string dir = mAppDataDir + @"\ECRData";
            //appFolder\Manufacturer\serial
            dir = dir + @"\" + pCashregister.Model.Manufacturer.ToString();
            string manufacturerDir = dir;
            dir = dir + @"\" + pCashregister.Serial;
            EnsurePathInsideDirectory(dir, manufacturerDir);

            //creating directory
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        /// <summary>
        /// Both paths are resolved with GetFullPath, which removes ".." segments, and end with one
        /// separator before a case-insensitive prefix test. The separator keeps "C:\data\ab" from
        /// passing as inside "C:\data\a"; a path equal to the base passes.
        /// </summary>
        private static void EnsurePathInsideDirectory(string pPath, string pBaseDir)
        {
            string fullBase = Path.GetFullPath(pBaseDir).TrimEnd('\\', '/') + @"\";
            string fullPath = Path.GetFullPath(pPath).TrimEnd('\\', '/') + @"\";
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception(@"could not prepare directory because of invalid serial");
            }
        }
    }
}
