/*
 * Reads cashregister journals from one or more local storages, copies what was found into a
 * Cashregister folder under the configured file storage directory, and returns one result per
 * journal. LoadCashregisterData wraps the work in a two-step progress report and hands it to
 * LoadCashregisterDataFromParameter. That method calls LoadFromDirectory for each storage, which
 * runs GeneralJournalLoader and passes its output to LoadedDataToLoaderResults. There each
 * cashregister journal becomes a CashregisterDataloaderResult, checked against the cashregister
 * service for whether the device is supported and already managed. GetAvailableSources lists the
 * removable volumes a caller can choose from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiriRex.DTO.Dataloader.CashregisterData.Parameter;
using MiriRex.DTO.Dataloader.CashregisterData.Result;
using DALNETEC_Core.Service.ServiceContract;
using MiriRex.Helper;
using System.IO;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.Storage;
using Common_Journal.Storage.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Storage.GenericStorages.LocalStorage;
namespace DALNETEC_Core.Service.Dataloader
{
    /// <summary>
    /// Service for loading cashregister Data from a medium
    /// </summary>
    public class CashregisterJournalDataLoaderService : AService, IDataloaderService
    {
        #region Constructors

        /// <summary>
        /// ctor
        /// </summary>
        public CashregisterJournalDataLoaderService() : base("DataloaderService") { }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the Einzeldatenaufzeichnung from the type of medium choosen and store it to the filesystem
        /// </summary>
        /// <param name="pPara">The pp ara.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">pPara</exception>
        public CashregisterDataResultList LoadCashregisterData(CashregisterDataLoaderParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException("pPara"); }

            Log.Info("Loading cashregigsterData with parameter: " + pPara);

            // The process has two steps and one is reported before loading, so progress stands at
            // 1 of 2 while the storages are read; ReportProcessEnded then closes it.
            InitMainProcess("Lese Einzeldatenaufzeichnung ein", 2);

            ReportMainProgress(1);

            var result = LoadCashregisterDataFromParameter(pPara);

            ReportProcessEnded();

            return result;
        }

        /// <summary>
        /// Gets the available sources.
        /// </summary>
        /// <returns></returns>
        public StorageList GetAvailableSources()
        {
            // Returns every storage of type RemoveableVolume that StorageFactory reports.
            return StorageFactory.Instance.GetAll(StorageType.RemoveableVolume);
        }
        #endregion

      
        #region HelperMethods

        /// <summary>
        /// Loads the cashregister data from parameter.
        /// </summary>
        /// <param name="pPara">The pp ara.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">pPara</exception>
        /// <exception cref="System.ArgumentException">No storage defined</exception>
        /// <exception cref="System.Exception">Temporary directory not specified</exception>
        /// <exception cref="NotImplementedException">only removeableStorage implemented yet</exception>
        /// <exception cref="ArgumentException"></exception>
        private static CashregisterDataResultList LoadCashregisterDataFromParameter(
            CashregisterDataLoaderParameter pPara)
        {
            if (pPara == null) { throw new ArgumentNullException("pPara"); }
            // A null storage list is an error, while an empty list passes and yields an empty,
            // merged result.
            if (pPara.StoragesToLoadFrom == null) { throw new ArgumentException("No storage defined"); }

            var tmpDir = AppConfigHelper.ReadDirectory(DirectoryType.FileStorage);

            if (string.IsNullOrEmpty(tmpDir))
            {
                throw new Exception("Temporary directory not specified");
            }

            // Only the base directory is created here; the Cashregister subfolder appended below
            // is not created by this method.
            if (!Directory.Exists(tmpDir))
            {
                Directory.CreateDirectory(tmpDir);
            }

            tmpDir += @"/Cashregister";

            var result = new CashregisterDataResultList();

            foreach (var storage in pPara.StoragesToLoadFrom)
            {
                // Any storage that is not a GenericLocalStorage stops the whole load with
                // NotImplementedException, even after earlier storages were already copied into
                // tmpDir.
                if (!(storage is GenericLocalStorage))
                {
                   throw new NotImplementedException("only removeableStorage implemented yet");
                }

                var removable = storage as GenericLocalStorage;

                // A storage without a path stops the load with ArgumentException before anything
                // is read from it.
                if (string.IsNullOrEmpty(removable.Path)) { throw new ArgumentException(); }

                var res = LoadFromDirectory(removable.Path);

                // A storage that yields no cashregister journals contributes nothing and nothing
                // is copied from it.
                if (res == null || res.Count <= 0)
                    continue;

                res.RemoveUnknownSource();

                // The journals are copied into the Cashregister folder under the file storage
                // directory before their results are added to the returned list.
                res.CopyToDirectory(tmpDir, true, false);

                result.AddRange(res);
            }
            // Runs once, after all storages have been added, so entries for the same serial from
            // different media are all present when the merge happens.
            result.MergeSameSerials();

            return result;
        }

        /// <summary>
        /// Loads the from directory.
        /// </summary>
        /// <param name="pDir">The p dir.</param>
        /// <returns></returns>
        private static CashregisterDataResultList LoadFromDirectory(string pDir)
        {
            try
            {
                var loader = new GeneralJournalLoader();
                var data = loader.LoadFromDirectory(pDir,
                                                    false,
                                                    new List<FiscalDataModel>
                                                    {
                                                        FiscalDataModel.EAM,
                                                        FiscalDataModel.UserPasswords
                                                    });

                return LoadedDataToLoaderResults(data);
            }
            catch (Exception ex)
            {
                // The failure is logged with the directory that caused it and rethrown with a bare
                // throw, which keeps the original stack trace and aborts the caller's load.
                Log.Error("Error while loading cashregister from directory: " + pDir, ex);
                throw;
            }
        }

        /// <summary>
        /// Loadeds the data to loader results.
        /// </summary>
        /// <param name="pData">The p data.</param>
        /// <returns></returns>
        private static CashregisterDataResultList LoadedDataToLoaderResults(AJournalDataModelList pData)
        {
            CashregisterDataResultList results = new CashregisterDataResultList();
            // A null loader result gives an empty list rather than null.
            if (pData == null)
            {
                return results;
            }
            foreach (var sData in pData)
            {
                // Entries that are not cashregister journals are left out of the results.
                if (!(sData is ACashregisterJournalModel)) { continue; }

                var res = new CashregisterDataloaderResult
                {
                    DataProducer = sData.GetDataProducer(),
                    LastAccessDate = sData.GetLastAccessDate()
                };
                res.LoadedFiles = new JournalFiles();

                // Each result carries exactly one file, the FileInfo of this journal, plus the
                // name of the journal's data model.
                res.LoadedFiles.Add(new JournalFiles {sData.FileInfo});
                res.LoadedFiles.Model = sData.JournalDataModelMetadata.Name;

                if (res.DataProducer is RegisterInfo)
                {
                    var regInfo = (RegisterInfo)res.DataProducer;
                    // A register without a serial cannot be matched to a managed cashregister, so
                    // its data is logged and dropped.
                    if (string.IsNullOrEmpty(regInfo.Serial))
                    {
                        Log.Warn("There was data on the medium, that could not be loaded, because the serial of the device is not known: " + sData.GetDataProducer());
                        continue;
                    }

                    // DataSupported and DataAlreadyManaged are only set for RegisterInfo
                    // producers; results from other producers are added with these flags left at
                    // their defaults.
                    res.DataSupported = ServiceFactory.Instance.LocalCashRegisterService.CashregisterSupported(regInfo);

                    res.DataAlreadyManaged =
                        ServiceFactory.Instance.LocalCashRegisterService.CashRegisterExists(
                            regInfo.Manufacturer,
                            regInfo.Serial);

                }

                results.Add(res);
            }

            return results;
        }

        #endregion

    }
}
