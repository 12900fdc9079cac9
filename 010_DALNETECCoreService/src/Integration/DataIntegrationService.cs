/*
 * Takes loader results and stores their files in the system, either under a cashregister or as
 * security data. Integrate merges the cashregister results, passes each supported item to
 * IntegrateSingleResult and defers any exception until all items have run. For a RegisterInfo
 * producer, IntegrateSingleResult fetches the cashregister by serial or builds one from the
 * journal files through CreateCashregisterFromFiles. It then writes the integration point and raw
 * journal directory through RawCashregisterJournalDao and stores the cashregister with a new
 * last-integration time. For a TSEInfo producer it hands the files to SecurityDataDao, and
 * String2KeyboardType maps the journal's keyboard text onto KeyboardKeyType.
 */
using System;
using System.Linq;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.Customer;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.KeyboardType;
using MiriRex.DTO.Cashregister.DALNETECMetadata;
using MiriRex.DTO.Dataloader.General;
using MiriRex.DTO.Dataloader.Integration;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;
using Helper_Versioning.DataTypes;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace DALNETEC_Core.Service.Integration
{
    /// <summary>
    /// Realizes services for integrating data into the system
    /// </summary>
    public class DataIntegrationService : AService, IDataIntegrationService
    {
        #region Constructors

        /// <summary>
        /// ctor
        /// </summary>
        public DataIntegrationService() : base("DataIntegrationService") { }
        #endregion

        #region Methods

        /// <summary>
        /// Integrated the loaded data in the system
        /// </summary>
        /// <param name="pLoaderResults">The p loader results.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public IntegrationResultList Integrate(DataLoaderResultList pLoaderResults)
        {
            if (pLoaderResults == null)
            {
                throw new ArgumentNullException();
            }

            var results = new IntegrationResultList();

            // The step count is the number of items before merging plus one.
            InitMainProcess("Integriere Daten", pLoaderResults.Count + 1);

            // Merging runs before the loop, so the items iterated below are the merged ones.
            pLoaderResults.MergeCashregisterResults();

            // A failing item does not stop the others; the first error is rethrown once all items
            // are done and the process end is reported.
            Exception firstError = null;
            foreach (ADataloaderResult item in pLoaderResults)
            {
                ReportMainProgress(1);

                // Null items and unsupported items are skipped after the first progress report and
                // add nothing to the results.
                if (item == null) continue;
                if (!item.DataSupported)
                {
                    Log.Warn("Data is not supported. skipping: " + item);
                    continue;
                }

                IntegrationResult result;
                try
                {
                    result = IntegrateSingleResult(item);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                    // Only the first exception is kept for rethrowing; later ones are only logged.
                    if (firstError == null) firstError = ex;
                    result = null;
                }

                if (result == null)
                {
                    Log.Warn("IntegrationResult for data is null: " + item);
                }
                else if (result.IntegrationAction == IntegrationAction.Aborted)
                {
                    Log.Warn("Integration for data: " + item + " was aborded");
                }
                else
                {
                    Log.Info("Integrated " + result.IntegrationAction + " : " + result);
                }
                // An item whose integration threw or returned null still adds a null entry here.
                results.Add(result);

                ReportMainProgress(1);
            }

            ReportProcessEnded();

            if (firstError != null)
            {
                // Rethrows the first error after the process end has been reported, keeping its
                // original stack trace; the collected results are then not returned.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(firstError).Throw();
            }

            return results;
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// Integrates the single result defined by pLoaderResult.
        /// </summary>
        /// <param name="pLoaderResult">The p loader result.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">pLoaderResult</exception>
        /// <exception cref="System.ArgumentException">DataProducer is unknown</exception>
        private static IntegrationResult IntegrateSingleResult(ADataloaderResult pLoaderResult)
        {
            // An item without producer, serial or files throws, which Integrate catches and
            // records as a null result.
            if (pLoaderResult == null) { throw new ArgumentNullException("pLoaderResult"); }
            if (pLoaderResult.DataProducer == null) { throw new ArgumentException("DataProducer is unknown"); }
            if (pLoaderResult.DataProducer.Serial == null) { throw new ArgumentException("serial of dataproducer is unknown"); }
            if (pLoaderResult.LoadedFiles == null || pLoaderResult.LoadedFiles.Count < 1) { throw new ArgumentException("No files to integrate"); }

            // The producer's string form becomes the description of the result.
            var result = new IntegrationResult
            {
                Description = pLoaderResult.DataProducer + ""
            };

            var fileList = pLoaderResult.LoadedFiles;

         
            // Producers that are neither RegisterInfo nor TSEInfo fall through and get a result
            // with only the description set and Success at its default.
            if (pLoaderResult.DataProducer is RegisterInfo)
            {
                //try to fetch cashregister of file
                var cr = ServiceFactory.Instance.LocalCashRegisterService.GetBySerial(pLoaderResult.DataProducer.Serial);

                //if cashregister does not exist, create one
                if (cr != null)
                {
                    result.IntegrationAction = IntegrationAction.Updated;
                }
                else
                {
                   
                    result.IntegrationAction = IntegrationAction.Added;

                    // A cashregister unknown by serial is built from the journal files; the result
                    // is marked Added before that build, so a failing build throws out of this
                    // method.
                    cr = CreateCashregisterFromFiles(fileList);
                }
                if (cr == null)
                {
                    throw new Exception("could not fetch or create cashregister");
                }

                // A newly built cashregister has a null model when the manufacturer lookup found
                // no matching model, and stops here.
                if (cr.CashregisterModel == null)
                {
                    throw new Exception("cashregisterModel not defined");
                }
                if (string.IsNullOrEmpty(cr.CashregisterModel.Serial))
                {
                    throw new Exception("Cashregister serial is unknown. Cannot proceed");
                }
                //Integrate the journals of the cashregister
                try
                {
                    result.IntegrationDataPoint = DaoFactory.Instance.RawCashregisterJournalDao.CreateIntegrationPoint(fileList, pLoaderResult.DataProducer as RegisterInfo);
                    result.TouchedFileList = DaoFactory.Instance.RawCashregisterJournalDao.CreateRawJournalDirectory(fileList, (RegisterInfo)pLoaderResult.DataProducer);
                    result.Success = true;
                }
                catch (Exception ex)
                {
                    // On a failed journal write the result is marked Aborted and returned before
                    // IntegrationDate is set and before the cashregister is stored, so a newly
                    // built cashregister is not saved.
                    Log.Error(ex);
                    result.IntegrationAction = IntegrationAction.Aborted;
                    result.Success = false;
                    return result;
                }


                result.IntegrationDate = DateTime.Now;

                if (cr.DALNETECMetadata == null)
                {
                    cr.DALNETECMetadata = new DALNETECMetadata();
                }
                // The metadata object is created on demand so the last-integration time can always
                // be written before storing.
                cr.DALNETECMetadata.LastDataIntegration = DateTime.Now;

                ServiceFactory.Instance.LocalCashRegisterService.Store(cr);
            }
            else if (pLoaderResult.DataProducer is TSEInfo)
            {
                try
                {
                    // The result returned by SecurityDataDao replaces the one built above, so its
                    // description and action come from that call.
                    result = DaoFactory.Instance.SecurityDataDao.Integrate(fileList,
                                                                           pLoaderResult.DataProducer as TSEInfo);
                    result.Success = true;
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                    // On failure the original result, holding only the description, is returned
                    // with Success false.
                    result.Success = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Creates a new Cashregister from the given files.
        /// </summary>
        /// <param name="pFilesToIntegrate">The p files to integrate.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">could not create cashregister from files</exception>
        /// <exception cref="Exception">Expected exactly one journal</exception>
        /// <exception cref="Exception">Wrong journalType</exception>
        private static CashRegister CreateCashregisterFromFiles(JournalFiles pFilesToIntegrate)
        {   
            var loader = new GeneralJournalLoader();
            // The journal files are loaded again here, with both flags passed as true.
            AJournalDataModelList journalModel = loader.LoadFromFiles(pFilesToIntegrate, true, true);

            if (journalModel == null)
            { throw new Exception("could not create cashregister from files"); }

            // More than one journal is rejected; an empty list is not rejected here and goes on to
            // First().
            if (journalModel.Count > 1)
            {
                throw new Exception("Expected exactly one journal");
            }

            var res = new CashRegister();

            var cashData = journalModel.First() as ACashregisterJournalModel;
            if (cashData == null)
            {
                throw new Exception("Wrong journalType");
            }

            // The RegisterInfo of the journal supplies the serial, tax ID, model, keyboard type
            // and software version of the new cashregister.
            var ausStat = cashData.GetDataProducer() as RegisterInfo;
            if (ausStat == null)
            {
                throw new Exception("could not retrieve cashregisterInfo");
            }

            if (res.CashregisterModel == null)
            {
                res.CashregisterModel = new CashregisterModel();
            }

            res.CashregisterModel.Serial = ausStat.Serial;
            if (!string.IsNullOrEmpty(ausStat.TaxID))
            {
                // Customer data is only created when the journal carries a tax ID.
                res.CustomerData = new CustomerDataList {new CustomerData {TaxID = ausStat.TaxID}};
            }

            
            // The model from ManufacturerDao replaces the one created above, so the serial set
            // earlier is lost and is set again below; a null model is returned as is.
            res.CashregisterModel = DaoFactory.Instance.ManufacturerDao.GetModel(ausStat.CashregisterModel);
            if (res.CashregisterModel != null)
            {
                res.CashregisterModel.Serial = ausStat.Serial;

                if (res.CashregisterModel.KeyboardType == null) { res.CashregisterModel.KeyboardType = new KeyboardMetadata(); }
                // For example a keyboard type of "Stroke" becomes Hub, and any other text becomes
                // Unknown.
                res.CashregisterModel.KeyboardType.KeyboardKeyType = String2KeyboardType(ausStat.KeyboardType);

                if (ausStat.SoftwareVersion != null)
                {
                    res.CashregisterModel.SoftwareVersionNumber = new SoftwareVersionNumber(ausStat.SoftwareVersion);
                }
 
            }


            return res;

        }

        /// <summary>
        /// Parses the text as a KeyboardKeyType name ignoring case, so "HUB" gives Hub; empty text
        /// or a failed parse gives Unknown because the exception is swallowed.
        /// </summary>
        private static KeyboardKeyType ParseKeyboardType(string pTypeAsString)
        {
            var keyboardType = KeyboardKeyType.Unknown;
            try
            {
                if  (!string.IsNullOrEmpty(pTypeAsString))
                {
                    keyboardType = (KeyboardKeyType)Enum.Parse(typeof (KeyboardKeyType), pTypeAsString, true);
                   
                }
            }
            catch (Exception)
            {
               
            }
            return keyboardType;
        }

        /// <summary>
        /// Compares the lower-cased text with "stroke", so "Stroke" and "STROKE" both give Hub,
        /// while null, empty or any other text gives Unknown.
        /// </summary>
        private static KeyboardKeyType String2KeyboardType(string pRegisterInfoKeyboardType)
        {
            if (string.IsNullOrEmpty(pRegisterInfoKeyboardType))
            {
                return KeyboardKeyType.Unknown;
            }
            if (pRegisterInfoKeyboardType.ToLower() == "stroke")
            {
                return KeyboardKeyType.Hub;
            }
            return KeyboardKeyType.Unknown;

        }
        #endregion
    }
}
