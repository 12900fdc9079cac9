/*
 * Moves cash register configurations between the application and a register, over an SD card
 * (ExternalMedium) or a serial port (Com). For reading, the SD path asks
 * CommunicationDeviceService for the card's device and lets DriverFactory read it. The Com path
 * downloads the register's files with ComDriverFactory and points the model's driver at them. For
 * sending over Com, the service checks the register's RAM allocation, writes binaries, adjusts
 * them per model and uploads them; for SD, the driver writes straight to the card. Progress is
 * framed by the base class's InitMainProcess and ReportProcessEnded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ComWrapper;
using DALNETEC_ComWrapper.Exception;
using DALNETEC_Core.Exceptions;
using DALNETEC_Core.Service.Transfer;
using DALNETEC_ECRWrapper;

namespace DALNETEC_Core.Service.Transfer
{
    public class ConfigurationTransferService : AService , IConfigurationTransferService
    {
        #region Ctor
        
        public ConfigurationTransferService() : base("ConfigurationTransferService")
        {
        }

        #endregion


        #region Implementation of IConfigurationTransferService


        public CashregisterConfiguration ReadConfigurationFromMedium(ReadConfigurationParameter pPara)
        {

            // Two progress steps are announced; only the SD path reports one before
            // ReportProcessEnded.
            InitMainProcess("Reading from " + pPara.Cashregister, 2);

            var config = new CashregisterConfiguration();

            //Register with SD-Card
            if (pPara.Medium == ECRCommunicationMedium.ExternalMedium)
            {
                var blockDevice = "";
                try
                {
                    blockDevice = ServiceFactory.Instance.CommunicationDeviceService.GetSDCardDevice();
                }
                catch (System.Exception ex)
                {
                    Log.Error("error getting SD-Card-Device", ex);
                    // The failure is wrapped in an AppException with a German user message,
                    // keeping the original as the inner exception.
                    System.Exception someEx = new AppException("Laufwerk für die Kassendaten konnte nicht gefunden werden. Versuchtes Laufwerk: " + blockDevice, ex);
                    throw someEx;
                }
                ReportMainProgress();
                //give directory, that holds the files to driver
                config = DriverFactory.Instance.Read(pPara.Cashregister, blockDevice);
            }
            //Register with ComPort
            else if (pPara.Medium == ECRCommunicationMedium.Com)
            {
                config = ReadViaCom(pPara);
            }
            else
            {
                // Any other medium, Unknown included, is rejected.
                throw new NotSupportedException();
            }

            // The driver result is tagged with its register and the Incoming direction only when
            // it is not null; a null result is returned as is.
            if (config != null)
            {
                config.BelongsToCashregister = pPara.Cashregister;
                config.IncomingOutgoing = FileTransferDirection.Incoming;
            }

            ReportProcessEnded();

            return config;
        }


        public void SendConfiguration(SendConfigurationParameter pPara)
        {
            // Checks run before any progress is started: a null parameter gives
            // ArgumentNullException, and each missing part gives an ArgumentException without a
            // message.
            if (pPara == null)
            {
                throw new ArgumentNullException("pPara");
            }
            if (pPara.CashRegister == null)
            {
                throw new ArgumentException();
            }
            if (pPara.Configuration == null)
            {
                throw new ArgumentException();
            }
            // Unknown is rejected here; any other medium besides Com and ExternalMedium gets as
            // far as the ArgumentOutOfRangeException further down.
            if (pPara.Medium == ECRCommunicationMedium.Unknown)
            {
                throw new ArgumentException();
            }
            if (pPara.CashRegister.CashregisterModel == null)
            {
                throw new ArgumentException();
            }

            // Three steps are announced: the SD path reports two of them, the Com path one.
            InitMainProcess("Sending configuration", 3);
            var procColl = pPara.Medium;
            var config = pPara.Configuration;
            var cashRegister = pPara.CashRegister;

            try
            {
                if (procColl == ECRCommunicationMedium.Com)
                {
                    try
                    {
                        UploadViaSerialPort(cashRegister, config);
                    }
                    catch (System.Exception ex)
                    {
                        // A Com failure is logged as a warning here and again as an error by the
                        // outer catch; both rethrow.
                        Log.Warn(ex);
                        throw;
                    }
                    
                }
                    //Register with SD-Card
                else if (procColl == ECRCommunicationMedium.ExternalMedium)
                {
                    string blockDevice = ServiceFactory.Instance.CommunicationDeviceService.GetSDCardDevice();
                    // Without a device name, nothing is written.
                    if (string.IsNullOrEmpty(blockDevice))
                    {
                        throw new System.Exception("SD-Device not found");
                    }
                    ReportMainProgress();
                    List<MiriRex.Helper.ECRBinaryConfigurationFile> files = DriverFactory.Instance.WriteConfig(cashRegister, config, blockDevice);
                    Log.Info("Binaries generated: " + files.Count + " files ready to be transfered");
                    // A write that produced no files counts as a failure, so the configuration is
                    // stored locally only when at least one file was written.
                    if (files.Count < 1)
                    {
                        throw new System.Exception("no files to send");
                    }
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }

                //Transfer complete
                config.BelongsToCashregister = cashRegister;
                // Only after a successful transfer is the caller's configuration marked as
                // outgoing, tied to its register and medium, and stored through
                // LocalConfigurationService; on any exception it is not stored.
                config.IncomingOutgoing = FileTransferDirection.Outgoing;
                config.ECRCommunicationMedium = procColl;
                ReportMainProgress();
                ServiceFactory.Instance.LocalConfigurationService.StoreConfiguration(config);

            }
            catch (System.Exception ex)
            {
                Log.Error("Could not write config",ex);
                throw;
            }
            finally
            {
                // Ends the progress process on success and failure alike.
                ReportProcessEnded();
            }
        }


        #region helper-methods 

        private CashregisterConfiguration ReadViaCom(ReadConfigurationParameter pPara)
        {
            // The serial port is set explicitly only when detection is not Auto and a non-zero
            // port is configured; otherwise ComDriverFactory keeps its own selection. For example,
            // Manual with port 3 calls SetComport(3), while Auto with port 3 does not.
            var devCfg = ServiceFactory.Instance.SoftwareConfigurationService.GetSoftwareConfiguration().DeviceConfiguration;
            if (devCfg.SerialPortDetection != MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.Auto && devCfg.SerialPort != 0)
            {
                ComDriverFactory.Instance.SetComport(devCfg.SerialPort);
            }
            List<FileInfo> files = ComDriverFactory.Instance.DownloadAllFiles();
            // The driver chosen for the register is pointed at the directory of the first
            // downloaded file and reads the configuration from there.
            DALNETEC_ECRWrapper.Driver.Interface.IECRWrapper drvInterface = DriverFactory.Instance.GetDriver(pPara.Cashregister);
            var file = files.FirstOrDefault();
            drvInterface.SetWorkingDirectory(file.DirectoryName, false);
            var config = drvInterface.Read(pPara.Cashregister);
            // Direction and medium are set here; ReadConfigurationFromMedium then adds the
            // register and sets Incoming again.
            config.IncomingOutgoing = FileTransferDirection.Incoming;
            config.ECRCommunicationMedium = ECRCommunicationMedium.Com;
            return config;
        }



        private void UploadViaSerialPort(CashRegister pCashRegister, CashregisterConfiguration pConfig)
        {
            var devCfg = ServiceFactory.Instance.SoftwareConfigurationService.GetSoftwareConfiguration().DeviceConfiguration;
            // Same port rule as in ReadViaCom.
            if (devCfg.SerialPortDetection != MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.Auto && devCfg.SerialPort != 0)
            {
                ComDriverFactory.Instance.SetComport(devCfg.SerialPort);
            }
            try
            {
                //There is only one temp dir that can be used to store temporary files and, at the same time, be changed from the UI. ATM
                string tempDir = AppConfigHelper.ReadDirectory(DirectoryType.Temp) + "/";

                //Checks the current memory allocation of the ECR
                if (!CheckActualRamAllocation(pCashRegister, tempDir))
                {
                    // When the allocation check fails, this exception is raised before any binary
                    // is generated or uploaded; its message is German for the user.
                    var ex = new MemoryAllocationException("Speicheraufteilung der Kasse hat sich geändert.");
                    Log.Warn(ex);

                    throw ex;
                }
                Log.Info("trying to upload files...");
                //Create the binary file
                List<ECRBinaryConfigurationFile> binaryFiles = DriverFactory.Instance.WriteConfig(pCashRegister, pConfig, tempDir);

                // The model fixes change the generated files in place, so they must run after
                // WriteConfig and before Upload.
                DoFixesForSerialCommunication(pCashRegister, binaryFiles);
                //Start upload through serial port
                ComDriverFactory.Instance.Upload(binaryFiles);
            }
            catch (System.Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Only HERMES300 and HERMES100 are changed. HERMES300 ConControlSetup files lose their
        /// last byte, and HERMES100 Contact, Device and Card files get one byte added at the end by
        /// AddByteToEnd. Every other file and model is left alone; for example, a 1000-byte
        /// ConControlSetup file on a HERMES300 becomes 999 bytes.
        /// </summary>
        private static void DoFixesForSerialCommunication(CashRegister pCashRegister, IEnumerable<ECRBinaryConfigurationFile> pFileList)
        {
            var model = pCashRegister.CashregisterModel.ModelName;
            if (model == Common_Journal.General.Enumerals.ECRModel.HERMES300)
            {
                foreach (var file in pFileList)
                {
                    if (file.Type == ECRConfigurationFileType.ConControlSetup)
                    {
                        // File.Length is a long and is cast to int for CropToLength.
                        file.CropToLength((int)(file.File.Length - 1));
                    }
                }
            }
            else if (model == Common_Journal.General.Enumerals.ECRModel.HERMES100)
            {
                foreach (var file in pFileList)
                {
                    if (file.Type == ECRConfigurationFileType.Contact)
                    {
                        file.AddByteToEnd();
                    }
                    else if (file.Type == ECRConfigurationFileType.Device)
                    {
                        file.AddByteToEnd();
                    }
                    else if (file.Type == ECRConfigurationFileType.Card)
                    {
                        file.AddByteToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// checks, if the actual memory-allocation of the ecr is sufficient for the allocation of 
        /// the configuration.WE can't send a configuration to a ECR, if its main compartments can't handle the corresponding files
        /// so we have to load the ram-allocation file and check that
        /// </summary>
        /// <param name="pCashRegister">the register to check</param>
        /// <param name="pTempDir">the temp dir to store the temporary smode-file in</param>
        /// <returns>true, if ram allocation of ECR equals or is bigger than the one we have to send</returns>
        private static bool CheckActualRamAllocation(CashRegister pCashRegister, string pTempDir)
        {
            Log.Info("checking ram allocation of ECR");
            FileInfo fileinfo;
            try
            {
                // Steps run in order: download the register's allocation file, parse it with the
                // register's driver, read the configuration's allocation from metadata in
                // pTempDir, then compare. Any failure ends the check with an exception rather than
                // with false.
                fileinfo = ComDriverFactory.Instance.Download(ECRConfigurationFileType.Allocation);
            }
            catch (ComException ex)
            {
                Log.Warn(ex);
                throw;
            }
            catch (System.Exception ex)
            {
                // ComExceptions pass through unchanged; any other failure becomes a plain
                // Exception carrying only the message text, without the original as the inner
                // exception.
                string msg = "error getting smode-file: " + ex.Message;
                Log.Error(ex);
                throw new System.Exception(msg);
            }

            MiriRex.DTO.Configuration.Metadata.ECRRamAllocationDTO actualRamAllocation;
            try
            {
                var binFile = new ECRBinaryFile(fileinfo);
                actualRamAllocation = DriverFactory.Instance.GetRamAllocationFromFile(pCashRegister, binFile);
                
            }
            catch (System.Exception ex)
            {
                Log.Error("error getting actualRamAllocation: " + ex);
                throw;
            }

            MiriRex.DTO.Configuration.Metadata.ECRRamAllocationDTO configRamAllocation = null;
            try
            {
                configRamAllocation = DriverFactory.Instance.ReadECRMetaData(pCashRegister, pTempDir).RamAllocation;
            }
            catch (System.Exception ex)
            {
                Log.Error(ex);
                throw;
            }
            bool sufficient;
            try
            {    
               sufficient = actualRamAllocation.MemorySharingSufficient(configRamAllocation);
            }
            catch (System.Exception ex)
            {
                Log.Error(ex);
                throw;
            }
            Log.Info("Ram-allocation is sufficient = " + sufficient);
            return sufficient;
        }

        #endregion
        #endregion
    }
}
