/*
 * Checks whether a cash register's configuration is on disk, reads configurations from the
 * register's binary files through the driver factory, stores them through the configuration DAO,
 * and writes configurations back to a register over a serial port or a removable card. Paths are
 * built from the configured ECR base directory plus the register's FilesystemPath.
 * ApplyConfiguration drives the write path: check the comport, generate binaries, transfer them,
 * then archive them in a timestamped Outgoing folder and store the configuration.
 * GetConfigurationHistory merges the stored history with a fresh read from the binaries when those
 * are newer than the newest stored entry. A serial upload first compares the register's current
 * RAM allocation with its stored metadata and stops if it is not sufficient.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.ConfigurationTypes;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer;
using DALNETEC_Core.Service.Exception;
using MiriRex.Enum.SoftwareSwitches;
using DALNETEC_ECRWrapper;
using DALNETEC_ComWrapper;
using DALNETEC_DataAccessLayer.Dao.Factory;
using DALNETEC_DataAccessLayer.Dao.Interface;
using MiriRex.Enum;
using MiriRex.DTO.Configuration;
using Exception = System.Exception;
using DALNETEC_Core.Service.ServiceContract;
using MiriRex.DTO.SoftwareConfiguration;
using DALNETEC_ComWrapper.Exception;


#endregion

namespace DALNETEC_Core.Service
{
    /// <summary>
    /// Declares no fields of its own, so each call works through the singleton factories
    /// (DriverFactory, DaoFactory, ServiceFactory, ComDriverFactory) and the DTOs passed in.
    /// </summary>
    public class ECRConfigurationService : AService, IECRConfigurationService
    {
        public ECRConfigurationService() : base("ECRConfigurationService")
        {
        }

        /// <summary>
        /// A register counts as configurable only when the driver factory reports a driver for it,
        /// and no files are looked at.
        /// </summary>
        public bool IsConfigurable(ElectronicCashRegisterDTO pCr)
        {
            return DriverForCashregisterExists(pCr);
        }

        private static bool DriverForCashregisterExists(ElectronicCashRegisterDTO pCr)
        {
            return DriverFactory.Instance.DriverExists(pCr);
        }

        /// <summary>
        /// If locating the newest binary configuration directory throws, the method returns false
        /// instead of passing the exception on.
        /// </summary>
        public bool BinaryConfigurationExists(ElectronicCashRegisterDTO pCashregister)
        {
            string binaryConfig;
            try
            {
                binaryConfig = ECRDirectoryHelper.GetLatestBinaryConfigDir(pCashregister);
            }
            catch (Exception)
            {
                return false;
            }

            // The directory from the helper is joined under the ECR base directory with a
            // backslash.
            binaryConfig = AppConfigHelper.ReadDirectory(DirectoryType.ECR) + "\\" + binaryConfig;

            // Because || short-circuits, PRGINIT is only checked when PRGMODE does not hold a
            // complete file set.
            return ValidConfigurationExistsInDirectory(binaryConfig + "\\PRGMODE", pCashregister.Model) || ValidConfigurationExistsInDirectory(binaryConfig + "\\PRGINIT", pCashregister.Model);
        }

        /// <summary>
        /// Any file directly inside &lt;base&gt;\&lt;FilesystemPath&gt;\Configuration is enough,
        /// because neither subfolders nor file contents are examined.
        /// </summary>
        public bool PreInterpretedConfigurationExists(ElectronicCashRegisterDTO pCashregister)
        {
            string confDir = AppConfigHelper.ReadDirectory(DirectoryType.ECR) + "\\" + pCashregister.FilesystemPath +
                             "\\Configuration";

            if (!Directory.Exists(confDir))
            {
                return false;
            }
            return Directory.GetFiles(confDir).Any();
        }

        public bool ConfigurationExists(ElectronicCashRegisterDTO pCashregister)
        {
            // The cheap pre-interpreted check runs first, so the binary directory lookup only
            // happens when no Configuration file is found.
            return (PreInterpretedConfigurationExists(pCashregister) || BinaryConfigurationExists(pCashregister));
        }

        public ECRConfigurationDTO ReadFromBinaries(ElectronicCashRegisterDTO pElectronicCashRegister)
        {
  
            // Fails early when the register has no FilesystemPath, before the driver is asked to
            // read anything.
            if (string.IsNullOrEmpty(pElectronicCashRegister.FilesystemPath))
            {
                throw new ArgumentException("Filesystempath of cashregister is unknown");
            }
            ECRConfigurationDTO ecrConfig = DriverFactory.Instance.Read(pElectronicCashRegister);
            // The read configuration is linked back to the register it came from, so later storage
            // knows its owner.
            ecrConfig.BelongsToCashregister = pElectronicCashRegister;
            return ecrConfig;
        }

        public ECRConfigurationDTO ReadFromBinaries(ElectronicCashRegisterDTO pElectronicCashRegister, bool pFromTemporaryFiles)
        {
            // FilesystemPath is swapped to the temporary folder so that the one-argument overload
            // reads from there, and the finally block puts the caller's original path back whether
            // the read succeeds or throws.
            if (pFromTemporaryFiles)
            {
                string filepath = pElectronicCashRegister.FilesystemPath;
                try
                {
                    pElectronicCashRegister.FilesystemPath = "\\TemporaryFiles\\";
                    ECRConfigurationDTO res = ReadFromBinaries(pElectronicCashRegister);
                    pElectronicCashRegister.FilesystemPath = filepath;
                    return res;
                }
                catch (Exception ex)
                {
                    // Failures are logged as warnings and rethrown unchanged.
                    Log.Warn(ex);
                    throw;
                }
                finally
                {
                    pElectronicCashRegister.FilesystemPath = filepath;
                }
            }
            else
            {
                return ReadFromBinaries(pElectronicCashRegister);
            }
        }

        /// <summary>
        /// Mutates the register's own Configuration, marking it as coming from the file system with
        /// automatic direction detection, and then returns what the DAO's Create gives back.
        /// </summary>
        public ECRConfigurationDTO StoreConfiguration(ElectronicCashRegisterDTO pElectronicCashRegister)
        {
            pElectronicCashRegister.Configuration.ECRCommunicationMedium = ECRCommunicationMedium.FILESYSTEM;
            pElectronicCashRegister.Configuration.IncomingOutgoing = FileTransferDirection.DETECT_AUTOMATICLY;
            return DaoFactory.Instance.ConfigurationDao.Create(pElectronicCashRegister.Configuration);
        }

        public ConfigurationHistoryDTO GetConfigurationHistory(ElectronicCashRegisterDTO pRegister, int pMaxCount)
        {
            try
            {
                ConfigurationHistoryDTO history = DaoFactory.Instance.ConfigurationDao.GetFullConfigurationHistory(pRegister, pMaxCount);
                // Sorting newest first makes Configs[0] the latest stored configuration.
                history.Configs = history.Configs.Select(entry => entry).OrderByDescending(entry => entry.CreationDate).ToList();
                DateTime configDate;
                // With no stored history, a valid binary configuration must exist or the call
                // fails. The date a century back makes any binary file date count as newer, so the
                // binaries are always imported.
                if(history.Configs.Count < 1)
                {
                    if (!BinaryConfigurationExists(pRegister))
                    {
                        throw new Exception("No configuration known. Please read configuration from cashregister");
                    }
                    configDate = DateTime.Now.AddYears(-100);
                }
                else
                {
                    configDate = history.Configs[0].CreationDate;
                }

                DateTime lastBinaryConfigurationFileDate = ReadLatestBinaryConfigurationFileDate(pRegister);
                // Example: if the newest stored entry was created at 10:00 and the binaries are
                // dated 11:00, the binaries are read, marked REGISTER_BINARIES, persisted and
                // appended after the already sorted entries.
                if(lastBinaryConfigurationFileDate > configDate)
                {
                    try
                    {
                        ECRConfigurationDTO binaryConfig = ReadFromBinaries(pRegister);
                        binaryConfig.ECRCommunicationMedium = ECRCommunicationMedium.REGISTER_BINARIES;
                        binaryConfig = DaoFactory.Instance.ConfigurationDao.Create(binaryConfig);
                        history.Configs.Add(binaryConfig);
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(ex);
                    }
                }

                return history;
            }
            catch (Exception ex)
            {
                // Any other failure, including the no-configuration case, is logged as an error
                // and rethrown.
                Log.Error(ex);
                throw;
            }
        }

        private DateTime ReadLatestBinaryConfigurationFileDate(ElectronicCashRegisterDTO pCashRegister)
        {
            return DaoFactory.Instance.ConfigurationDao.ReadLatestDateOfBinaries(pCashRegister);
        }

        public void ApplyConfiguration(ElectronicCashRegisterDTO pCashRegister, ECRCommunicationMedium pMedium)
        {
            if (pCashRegister == null)
            {
                throw new ArgumentNullException("pCashRegister");
            }
            // Model is needed later for driver selection and the model-specific serial fixes.
            if (pCashRegister.Model == null)
            {
                throw new ArgumentNullException("");
            }

            try
            {
                // For a serial transfer, comport number 0 is treated as not ready, and the call
                // stops before any binaries are generated.
                if (pMedium == ECRCommunicationMedium.ECR_PORT)
                {
                    int comport;
                    try
                    {
                        comport = ServiceFactory.Instance.CommunicationDeviceService.GetECRComportNumber();
                    }
                    catch(System.Exception ex)
                    {
                        Log.Warn(ex);
                        throw;
                    }
                    if (comport == 0)
                    {
                        throw new System.Exception("Comport not ready");
                    }
                }

                // The driver generates the binary files from the register's configuration, and an
                // empty list stops the write.
                List<ECRBinaryConfigurationFile> filelist = DriverFactory.Instance.WriteConfig(pCashRegister);
                Log.Info("Binaries generated: " + filelist.Count + " files ready to be transfered");
                if (filelist.Count < 1)
                {
                    throw new global::System.Exception("no files to send");
                }

                // Only ECR_PORT and USBSTICK transfer files. Any other medium skips the transfer
                // but still archives the files and stores the configuration.
                if (pMedium == ECRCommunicationMedium.ECR_PORT)
                {
                    UploadViaSerialPort(pCashRegister, filelist);
                }
                else if (pMedium == ECRCommunicationMedium.USBSTICK)
                {
                    CopyToSDCardDevice(filelist);
                }

                // The configuration is marked outgoing with the medium used, and its stored path
                // points at the archived copies relative to the ECR base.
                pCashRegister.Configuration.BelongsToCashregister = pCashRegister;
                pCashRegister.Configuration.IncomingOutgoing = FileTransferDirection.OUTGOING;

                pCashRegister.Configuration.ECRCommunicationMedium = pMedium;
                string outgoingDirectory = PrepareOutgoingDirectory(pCashRegister);
                CopyFilesToOutgoingDirectory(filelist, outgoingDirectory);
                pCashRegister.Configuration.RelativePathToOriginalFiles = MakeOutgoingPathRelative(outgoingDirectory);
                DaoFactory.Instance.ConfigurationDao.Create(pCashRegister.Configuration);
            }
            catch (Exception ex)
            {
                Log.Error("Could not write config", ex);
                throw;
            }
        }

        /// <summary>
        /// A manual detection setting uses the configured SDDevice. AUTO scans the removable
        /// drives. Every file is copied into PRGMODE under the chosen device.
        /// </summary>
        private void CopyToSDCardDevice(IEnumerable<ECRBinaryFile> pFileList)
        {
            string sdDevice;
            DeviceConfigurationDTO config = ServiceFactory.Instance.SoftwareConfigurationService.GetSoftwareConfiguration().DeviceConfiguration;
            if (config.SDDeviceDetection != MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.AUTO)
            {
                sdDevice = config.SDDevice;
            }
            else
            {
                sdDevice = FindSDCardDevice();
            }

            foreach (ECRBinaryFile f in pFileList)
            {
                f.CopyTo(sdDevice  + "/PRGMODE");
            }
        }

        private void UploadViaSerialPort(ElectronicCashRegisterDTO pCashRegister, List<ECRBinaryConfigurationFile> pFileList)
        {
            DeviceConfigurationDTO config = ServiceFactory.Instance.SoftwareConfigurationService.GetSoftwareConfiguration().DeviceConfiguration;
            // The configured port is set at 19200 baud only when detection is not AUTO and the
            // port is nonzero; otherwise no port is set here.
            if (config.SerialPortDetection != MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.AUTO &&
                config.SerialPort != 0)
            {
                ComDriverFactory.Instance.SetComport(config.SerialPort, 19200);
            }

            //Check the ram allocation of the register and store the configuration if it changed, then report it with an exception
            try
            {
                // When the register's RAM allocation is no longer sufficient, the configuration is
                // stored and a MemoryAllocationException is thrown, so nothing is uploaded.
                if (!CheckActualRamAllocation(pCashRegister))
                {
                    StoreConfiguration(pCashRegister);
                    MemoryAllocationException ex = new MemoryAllocationException("Speicheraufteilung der Kasse hat sich geändert.");
                    Log.Warn(ex);
                    throw ex;
                }
                Log.Info("trying to upload files...");

                // The fixes change the files in place, so they must run before the upload.
                DoFixesForSerialCommunication(pCashRegister, pFileList);

                ComDriverFactory.Instance.Upload(pFileList);

            }
            catch (Exception ex)
            {
                // Every failure in the check or the upload is logged again as an error and
                // rethrown.
                Log.Error(ex);
                throw;
            }
        }

        private void DoFixesForSerialCommunication(ElectronicCashRegisterDTO pCashRegister,
                                                   IEnumerable<ECRBinaryConfigurationFile> pFileList)
        {
            // Only the ASPECTRE_2062 model is affected. Each of its PLU files loses its last byte,
            // for example 1000 bytes becomes 999, and files of other types are left as they are.
            if (pCashRegister.Model.AsEnum == ECRModel.ASPECTRE_2062)
            {
                foreach (ECRBinaryConfigurationFile file in pFileList)
                {
                    if (file.Type == ECRConfigurationFileType.PLU)
                    {
                        file.CropToLength((int)(file.File.Length - 1));
                    }
                }

            }
        }

        /// <summary>
        /// Downloads the SMODE file from the register, has the driver parse its current RAM
        /// allocation, reloads the stored metadata and returns whether the current allocation is
        /// sufficient for the stored one.
        /// </summary>
        private bool CheckActualRamAllocation(ElectronicCashRegisterDTO pCashRegister)
        {
            Log.Info("checking ram allocation of ECR");
            //download smode file from cashregister
            FileInfo downloadedSmode;
            try
            {
                // A ComException is rethrown as is, while any other download error is replaced by
                // a new exception carrying its message.
                downloadedSmode = ComDriverFactory.Instance.Download(ECRConfigurationFileType.SMODE);
            }
            catch (ComException ex)
            {
                Log.Warn(ex);
                throw;
            }
            catch (Exception ex)
            {
                string message = "error getting smode-file: " + ex.Message;
                Log.Error(ex);
                throw new Exception(message);
            }

            //read current ram allocation of the register
            ECRRamAllocationDTO actualRamAllocation;
            try
            {
                ECRBinaryFile smodeFile = new ECRBinaryFile(downloadedSmode);
                actualRamAllocation =  DriverFactory.Instance.GetRamAllocationFromFile(pCashRegister, smodeFile);
            }
            catch (Exception ex)
            {
                Log.Error("error getting actualRamAllocation: " + ex);
                throw;
            }

            //get previous ram allocation
            try
            {
                // The reloaded metadata is assigned to the register DTO, so the caller's object
                // keeps it after this call.
                pCashRegister.ECRMetaData = DriverFactory.Instance.ReadECRMetaData(pCashRegister);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
            var previousRamAllocation = pCashRegister.ECRMetaData.RamAllocation;

            bool isEqual;
            try
            {
                // The current allocation is compared against the stored one through
                // MemorySharingSufficient, so the result is that method's verdict rather than a
                // strict equality test.
                isEqual = actualRamAllocation.MemorySharingSufficient(previousRamAllocation);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
            Log.Info("Ram-allocation is sufficient = " + isEqual);
            return isEqual;

        }

        private string MakeOutgoingPathRelative(string pOutgoingDirectory)
        {
            string baseFolder = AppConfigHelper.ReadDirectory(DirectoryType.ECR);
            // Removes the base folder text wherever it occurs. For example, with base D:\ECR,
            // D:\ECR\Reg1\Outgoing\x becomes \Reg1\Outgoing\x, and the leading backslash is kept.
            return pOutgoingDirectory.Replace(baseFolder, "");
        }

        private void CopyFilesToOutgoingDirectory(IEnumerable<ECRBinaryFile> pFileList, string pOutgoingDirectory)
        {
            foreach (ECRBinaryFile f in pFileList)
            {
                f.CopyTo(pOutgoingDirectory);
            }
        }

        private string PrepareOutgoingDirectory(ElectronicCashRegisterDTO pCashRegister)
        {
            // The "u" format gives a sortable yyyy-MM-dd HH:mm:ssZ stamp. Its colons are replaced
            // by underscores because they are not allowed in Windows folder names. Calls within
            // the same second share a folder, and the Exists check lets that reuse pass.
            string dir = AppConfigHelper.ReadDirectory(DirectoryType.ECR) + "\\" + pCashRegister.FilesystemPath + "\\Outgoing\\" +
                         DateTime.Now.ToString("u").Replace(":", "_");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }

        private String FindSDCardDevice()
        {
            // Only removable drives that report ready are considered, and they are tried in the
            // order GetDrives returns them.
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            List<String> sdDevices = new List<string>();

            foreach (DriveInfo d in allDrives)
            {
                if (d.DriveType == DriveType.Removable && d.IsReady)
                {
                    sdDevices.Add(d.Name);
                }
            }

            foreach (String s in sdDevices)
            {
               // The first drive whose root holds INITFILE.INI is taken as the register's card. If
               // none has it, the method throws.
               if(CheckECRData(s))
               {
                   return s;
               }
            }

            throw new Exception("No SD-Card with ECR-Data found");
        }

        private bool CheckECRData(String pS)
        {
            if (File.Exists(pS + "\\INITFILE.INI"))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// ASPECTRE_2040 needs four .bin files and every other model needs five .ecr files. Each
        /// one must exist and be non-empty.
        /// </summary>
        private bool ValidConfigurationExistsInDirectory(String pDir, ECRModelDTO pModel)
        {
            List<String> requiredFiles = new List<string>();

            if(pModel.AsEnum == ECRModel.ASPECTRE_2040)
            {
                requiredFiles.Add("prg_clk.bin");
                requiredFiles.Add("prg_dept.bin");
                requiredFiles.Add("prg_plu.bin");
                requiredFiles.Add("prg_mode.bin");
            }
            else
            {
                requiredFiles.Add("clerk.ecr");
                requiredFiles.Add("dept.ecr");
                requiredFiles.Add("plu.ecr");
                requiredFiles.Add("prg_mode.ecr");
                requiredFiles.Add("s_mode.ecr");
            }
            

            foreach (String relativeFilename in requiredFiles)
            {
                string filename = pDir + "\\" + relativeFilename;
                // The first missing or zero-length file ends the check with false, so the rest are
                // not examined.
                if(!File.Exists(filename))
                {
                    return false;
                }
                else
                {
                    FileInfo info = new FileInfo(filename);
                    if(info.Length < 1)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public KeyboardLayoutMetadataDTO GetKeyboardLayoutMetadataByModel(ElectronicCashRegisterDTO ecrModel)
        {
            // Delegates straight to the cash register DAO, passing the whole register DTO.
            return DaoFactory.Instance.CashRegisterDao.GetKeyboardLayoutMetadataByModel(ecrModel);
        }

    }
}
