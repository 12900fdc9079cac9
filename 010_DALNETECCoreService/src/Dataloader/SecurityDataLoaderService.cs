/*
 * Loads security data from a removable volume by exporting a TSE's data as a TAR archive and
 * wrapping it in a result list. LoadSecurityData fills in a default connection parameter and
 * passes the request to LoadSecurityDataFromParameter. That method picks the first storage, makes
 * sure there is a working directory and calls GetSecurityDataFromDirectory, which connects,
 * exports, builds the result and checks whether the serial is already managed. The parameter
 * object is changed along the way, since defaults are written back into it. Progress is reported
 * through the base service from start to end.
 */
using Common_Journal.Storage.GenericStorages.LocalStorage;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.TSE;
using log4net;
using DALNETEC_Core.Service.Helper;
using DALNETEC_Core.Service.ServiceContract;
using MiriRex.DTO.Dataloader.SecurityData.Para;
using MiriRex.DTO.Dataloader.SecurityData.Result;
using System;
using System.IO;
using Common_Journal.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.Storage.General;
using CytaNex.Commands.BaseCommands.Export;
using MiriRex.Helper;
using BribeLix;
using BribeLix.FileInterpreter.WormInfo.Data;
using BribeLix.Helper;
using SwissbitTSE = BribeLix.BribelixTSE;

namespace DALNETEC_Core.Service.Dataloader
{
    /// <summary>
    /// Service entry point that turns a removable volume into security-data results, using the
    /// progress and logging members inherited from AService.
    /// </summary>
    public class SecurityDataLoaderService : AService, ISecurityDataLoaderService
    {
        public SecurityDataLoaderService()
            : base("SecurityDataLoaderService")
        {

        }

        /// <summary>
        /// Public entry point that checks the parameter and defaults the connection before loading.
        /// </summary>
        public SecurityDataResultList LoadSecurityData(SecurityDataLoaderParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException("pPara");
            }
            
            // The default is written into the caller's parameter object, so the caller sees it
            // after the call returns.
            if (pPara.ConnectionParameter == null)
            {
                pPara.ConnectionParameter = ConnectionStandardParameter.StandardParameterManagementSoftware;
            }

            return LoadSecurityDataFromParameter(pPara);
        }

        /// <summary>
        /// Lists every storage of the removable-volume type known to the storage factory, which a
        /// caller can offer as candidates for StoragesToLoadFrom.
        /// </summary>
        public StorageList GetAvailableSources()
        {
            return Common_Journal.Storage.StorageFactory.Instance.GetAll(StorageType.RemoveableVolume);
        }
        
        
        /// <summary>
        /// Loads the Security Data from a storage
        /// all relevant information for loading the data is in the parameter
        /// volume to load from
        /// </summary>
        /// <param name="pPara">SecurityDataParameter for description from where and how we load the data</param>
        /// <returns>List of Data that could be loaded</returns>
        private SecurityDataResultList LoadSecurityDataFromParameter(SecurityDataLoaderParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException("pPara");
            }

            // Only the first storage in StoragesToLoadFrom is used. StoragesToLoadFrom must be
            // set, and the first entry must be a RemovableLocalStorage with a path, or an
            // ArgumentException follows.
            RemovableLocalStorage storageSelected = pPara.StoragesToLoadFrom.GetFirst() as RemovableLocalStorage;

            if (storageSelected == null)
            {
                throw new ArgumentException();
            }
            
            if (string.IsNullOrEmpty(storageSelected.Path))
            {
                throw new ArgumentException("Path cannot be empty");
            }

            try
            {
                // A missing working directory is replaced with the configured TEMP directory and
                // stored back into the parameter.
                if (pPara.WorkingDirectory == null)
                {
                    string tempDirPath = AppConfigHelper.ReadDirectory(DirectoryType.TEMP);
                    pPara.WorkingDirectory = new DirectoryInfo(tempDirPath);
                }
                return GetSecurityDataFromDirectory(storageSelected.Path, pPara.ConnectionParameter, pPara.WorkingDirectory.FullName);
            }
            catch (Exception e)
            {
                // Failures are logged together with the storage and then rethrown unchanged with
                // throw;, so callers still get the original exception type.
                if (Log != null)
                    Log.Error("Error while loading security-data from storage: " + storageSelected, e);
                throw;
            }
        }


        /// <summary>
        /// Returns the SecurityData (knowing what Should be here)
        /// Gets TAR Container
        /// </summary>
        /// <param name="pDir">dir to search for relevantInfo</param>
        /// <param name="pCredentials">connection parameter for TSE</param>
        /// <param name="pWorkingDirectory"></param>
        /// <returns></returns>
        private SecurityDataResultList GetSecurityDataFromDirectory(string pDir, ConnectCommandParameter pCredentials, string pWorkingDirectory)
        {
            // Progress value passed to InitMainProcess. The TSE branch then reports seven single
            // steps.
            int progress = 10;

            if (string.IsNullOrEmpty(pDir))
            {
                throw new ArgumentNullException("pDir");
            }

            if (pCredentials == null)
            {
                throw new ArgumentNullException("pCredentials");
            }

            // A second fallback for callers that pass an empty path directly. It fails outright
            // when TEMP is not configured either.
            if (string.IsNullOrEmpty(pWorkingDirectory))
            {
                pWorkingDirectory = AppConfigHelper.ReadDirectory(DirectoryType.TEMP);

                if (string.IsNullOrEmpty(pWorkingDirectory))
                {
                    throw new Exception("Temporary directory not defined");
                }
            }

            SecurityDataResultList securityDataResult = new SecurityDataResultList();

            this.InitMainProcess("Absicherungsdaten werden geladen", progress);

            // When the directory is not recognised as this TSE type, nothing is added and an empty
            // list is returned.
            if (SwissbitTSEDetector.IsSwissbitTSE(pDir))
            {
                SwissbitTSE tse = new SwissbitTSE(pDir);

                this.ReportMainProgress(1);

                ConnectCommandResult connectResult = tse.Connect(pCredentials);

                this.ReportMainProgress(1);

                // A null result and a result carrying an exception are both treated as a failed
                // connection.
                if ((connectResult == null) || connectResult.Exception != null)
                {
                    // Authentication failures are rethrown as their own type so callers can tell
                    // them apart. Every other connect failure becomes a generic exception.
                    if ((connectResult != null) && (connectResult.Exception != null) && (connectResult.Exception is TSEAuthenticationException))
                    {
                        throw connectResult.Exception;
                    }

                    throw new Exception("could not connect to TSE");
                }

                // The serial is required because it becomes the lookup key for the managed-data
                // check below.
                if (connectResult.SerialTSE == null)
                {
                    throw new Exception("TSE-Serial unknown");
                }
                
                // The TSE subfolder is added with a forward slash. For example, a working
                // directory of C:\tmp leads to an export at C:\tmp/TSE/TSE_TAR.tar.
                pWorkingDirectory += "/TSE";

                if (!Directory.Exists(pWorkingDirectory))
                {
                    Directory.CreateDirectory(pWorkingDirectory);
                }

                this.ReportMainProgress(1);

                ExportResult uploadCommandResult = tse.Export(new ExportParameter(pWorkingDirectory + "/TSE_TAR.tar"));

                this.ReportMainProgress(1);

                // Any export exception's message is added to the thrown error text.
                if ((uploadCommandResult == null) || uploadCommandResult.Exception != null)
                {
                    string result = "could not export TSE-Data: ";

                    if ((uploadCommandResult != null) && (uploadCommandResult.Exception != null))
                    {
                        result += ": " + uploadCommandResult.Exception.Message;
                    }

                    throw new Exception(result);
                }

                //construct Dto for DataModel
                BsiTar secDataModel = new BsiTar();
                // The exported TAR file reported by the export result is the only file placed in
                // the model.
                secDataModel.SetFiles(new FileInfoList { uploadCommandResult.TarFile }, true);

                this.ReportMainProgress(1);

                // Hex form of the serial, used below in GetBySerial.
                string serialTSE = connectResult.SerialTSE.ToHexadecimalString();

                //create result DTO
                SwissbitSecurityDataResult dataResult = new SwissbitSecurityDataResult(secDataModel);

                // Producer and last access date come from the TAR container only when one exists.
                // Otherwise DataProducer stays null until the version step.
                if (dataResult.TarContainer != null)
                {
                    dataResult.DataProducer = dataResult.TarContainer.GetDataProducer();
                    dataResult.LastAccessDate = secDataModel.GetLastAccessDate();
                }

                TSEInfoContent swissbitVersionInfo = tse.GetBribelixInfo(false);

                if ((swissbitVersionInfo != null) && (swissbitVersionInfo.Version != null))
                {
                    // When the TAR gave no producer, one is created from the version information.
                    if (dataResult.DataProducer == null)
                    {
                        dataResult.DataProducer = new TSEInfo("Swissbit", swissbitVersionInfo.Version.ToString());

                    }

                    // The version from the TSE always replaces the producer's software version,
                    // including a producer read from the TAR.
                    dataResult.DataProducer.SoftwareVersion = swissbitVersionInfo.Version.ToString();
                }
                
                this.ReportMainProgress(1);

                // An existing model with the same serial marks the data as already managed.
                ASecurityDataModel dataAlreadyUsed =
                    ServiceFactory.Instance.SecurityDataService.GetBySerial(serialTSE);

                dataResult.DataAlreadyManaged = dataAlreadyUsed != null;
                dataResult.DataSupported = true;

                this.ReportMainProgress(1);

                securityDataResult.Add(dataResult);
            }

            // Reached whether or not a TSE was detected.
            this.ReportProcessEnded();

            return securityDataResult;
        }
    }
}
