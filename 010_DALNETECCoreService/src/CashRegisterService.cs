/*
 * Manages the stored cash registers: it creates or updates them through the data access layer,
 * lists them with catalogue data and driver-read metadata attached, looks them up by serial, and
 * checks or archives their folders under the application data directory. GetAll is the main read
 * path. GetBySerial and GetAllSerials build on it, so every lookup through them also queries the
 * manufacturer catalogue and the driver for each register. CashRegisterExists works from the
 * folder layout alone, not from the DAO. Metadata is read through DriverFactory, and function
 * details are then completed through the ECR function service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using DALNETEC_Core.Service.ServiceContract;
using DALNETEC_DataAccessLayer;
using DALNETEC_DataAccessLayer.Dao.Interface;
using MiriRex.Helper;
using DALNETEC_ECRWrapper;

namespace DALNETEC_Core.Service {
    public class CashRegisterService : AService, ICashRegisterService {
        /// <summary>
        /// Resolved once when the service is built and used by CashRegisterExists;
        /// DeleteCashregister reads the directory again on each call.
        /// </summary>
        readonly string mAppDataDir = AppConfigHelper.ReadDirectory(DirectoryType.APP_DATA_DIRECTORY);

        /// <summary>
        /// Initializes a new instance of the <see cref="CashRegisterService"/> class.
        /// </summary>
        public CashRegisterService()
            : base("CashRegisterService") {
        }

        public ElectronicCashRegisterDTO Store(ElectronicCashRegisterDTO pDTO) {
            // Persisting is left wholly to the DAO, and the DTO it returns is passed back
            // unchanged.
            return DaoFactory.Instance.CashRegisterDao.CreateUpdate(pDTO);
        }

        public List<ElectronicCashRegisterDTO> GetAll(string pDir = "") {
            Log.Info("Trying to fetch all ECR");

            List<ElectronicCashRegisterDTO> ecrList = new List<ElectronicCashRegisterDTO>();
            try {
                // The registers are loaded first and then enriched in place, so the returned list
                // holds the same DTO instances the DAO produced.
                ecrList = DaoFactory.Instance.CashRegisterDao.GetAll();

                if (ecrList != null) {
                    foreach (ElectronicCashRegisterDTO curECR in ecrList) {
                        if (curECR.Model != null) {
                            // The catalogue model is matched on enum, software version and
                            // keyboard type together; if none matches, the register keeps its own
                            // images, documents and tool list.
                            var dalnetecModel = ServiceFactory.Instance.ManufacturerService.GetModelsByEnum(curECR.Model.AsEnum,
                                curECR.Model.SoftwareVersionNumber, curECR.Model.KeyboardType);
                            if (dalnetecModel != null) {
                                curECR.Model.Images = dalnetecModel.Images;
                                curECR.Model.Documents = dalnetecModel.Documents;
                                curECR.Model.ExternalToolList = dalnetecModel.ExternalToolList;
                            }
                        }
                    }
                }

                // Metadata is read per register, and the helper logs a failure for one register
                // without stopping the rest.
                ecrList = ReadECRMetadata(ecrList);

                return ecrList;
            }
            catch (Exception exc) {
                // Whatever ecrList holds at the failure point is returned, so callers may get an
                // empty list or a partly enriched one instead of an exception.
                Log.Error("Fetching of all ECR failed", exc);
                return ecrList;
            }
        }

        /// <summary>
        /// Determines if a cashregister is already inside the app. 
        /// </summary>
        /// <param name="pCashRegister"></param>
        /// <returns></returns>
        public bool CashRegisterExists(ElectronicCashRegisterDTO pCashRegister) {
            Log.Info("trying to determine if cashregister: " + pCashRegister.Name + " already exists");

            try {
                // Expects the layout ECRData\<manufacturer>\<serial>, so only the names of
                // second-level folders are compared.
                string[] manufacturerDirectories = Directory.GetDirectories(mAppDataDir + "\\ECRData");

                for (int i = 0; i < manufacturerDirectories.Length; i++) {
                    string[] serialDirectories = Directory.GetDirectories(manufacturerDirectories[i]);

                    for (int j = 0; j < serialDirectories.Length; j++) {
                        // The serial is the last path segment: for "...\ECRData\M\12345" it is
                        // "12345", and it is compared exactly and case-sensitively.
                        string[] splitted = (serialDirectories[j]).Split('\\');
                        string serial = splitted[splitted.Length - 1];

                        if (pCashRegister.Serial == serial) {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exc) {
                // Any file system error, such as a missing ECRData folder, is reported as "does
                // not exist".
                Log.Error("determination failed. returning false", exc);
                return false;
            }
        }

        /// <summary>
        /// Gets a cashregister by its serial
        /// </summary>
        /// <param name="pSerial"></param>
        /// <returns></returns>
        public ElectronicCashRegisterDTO GetBySerial(string pSerial) {
            Log.Info("Trying to get a register by its serial");
            try {
                // Goes through GetAll, so the match is made on fully enriched registers and costs
                // one catalogue lookup and one driver lookup per stored register.
                var registerCollection = GetAll();
                if (registerCollection != null) {
                    foreach (ElectronicCashRegisterDTO curRegister in registerCollection) {
                        if (curRegister != null && curRegister.Serial == pSerial) {
                            return curRegister;
                        }
                    }
                }

                // A serial that is not found yields null, while exceptions are logged and
                // rethrown.
                return null;
            }
            catch (Exception exc) {
                Log.Error("getting register by serial failed", exc);
                throw;
            }
        }

        public ElectronicCashRegisterDTO GetByDirectory(string pPath, bool pSave = true) {
            return DaoFactory.Instance.CashRegisterDao.GetByDirectory(pPath, pSave, false);
        }

        public ECRMetaDataDTO GetECRMetadata(ElectronicCashRegisterDTO pCashRegister) {
            ECRMetaDataDTO result = DriverFactory.Instance.ReadECRMetaData(pCashRegister);
            // The return value of this call is not used, so result is returned as the driver built
            // it, with whatever the call changed on its function list.
            ServiceFactory.Instance.ECRFunctionService.GetFunctionMetadata(result.AvailableFunctions);

            return result;
        }

        public List<string> GetAllSerials() {
            var registerCollection = GetAll();
            List<string> result = new List<string>();

            // Duplicates are kept, and the order follows GetAll's result.
            foreach (ElectronicCashRegisterDTO register in registerCollection) {
                result.Add(register.Serial);
            }

            return result;
        }

        public void DeleteCashregister(ElectronicCashRegisterDTO pECR) {
            Log.Info("Deleting " + pECR.Name + " (" + pECR.ID + ")");

            try {
                // The tick count separates repeated deletions of the same register: serial 123
                // deleted twice lands in ECRDeleted\M\123\<ticks1>\ and
                // ECRDeleted\M\123\<ticks2>\.
                long timeStamp = DateTime.Now.Ticks;
                string s = "\\";
                string newPath = MiriRex.Helper.AppConfigHelper.ReadDirectory(MiriRex.Helper.DirectoryType.APP_DATA_DIRECTORY) + s + "ECRDeleted" + s + pECR.Model.Manufacturer + s + pECR.Serial;
                string newFullPath = newPath + s + timeStamp + s;
                string sourcePath = MiriRex.Helper.AppConfigHelper.ReadDirectory(MiriRex.Helper.DirectoryType.APP_DATA_DIRECTORY) + pECR.FilesystemPath;

                //check whether ecrdeleted folder exists. if not create it.
                if (!Directory.Exists(newPath)) {
                    // Directory.Move does not create missing parents of the destination, so the
                    // manufacturer/serial folder has to exist before the move.
                    Directory.CreateDirectory(newPath);
                }

                //move source to new destined path
                Directory.Move(sourcePath, newFullPath);
            }
            catch (Exception e) {
                Log.Error("ECR could not be deleted" + e.Message);
                // Unlike the read methods here, the failure is rethrown after logging, so the
                // caller learns the register was not archived.
                throw;
            }
        }

        public FunctionDTO GetECRFunctionByName(ElectronicCashRegisterDTO pRegister, string pFunctionName) {
            // Reads the metadata from the driver afresh instead of using pRegister.ECRMetaData.
            var metaData = DriverFactory.Instance.ReadECRMetaData(pRegister);

            foreach (FunctionDTO function in metaData.AvailableFunctions) {
                // The name match is exact and case-sensitive; the first match wins and is
                // completed through the function service before it is returned.
                if (function.FunctionName == pFunctionName) {
                    return ServiceFactory.Instance.ECRFunctionService.GetFunctionMetadata(function);
                }
            }

            // An unknown name is logged and thrown as an ArgumentException rather than returned as
            // null.
            ArgumentException e = new ArgumentException("Function not found: " + pFunctionName);
            Log.Error(e);
            throw e;
        }

        private List<ElectronicCashRegisterDTO> ReadECRMetadata(List<ElectronicCashRegisterDTO> pList) {
            // Entries are replaced by index, so the caller's list itself is modified and returned.
            for (int i = 0; i < pList.Count; i++) {
                try {
                    pList[i] = ReadECRMetadata(pList[i]);
                }
                catch (Exception exc) {
                    // A register whose metadata read fails keeps its previous ECRMetaData value
                    // and stays in the list.
                    Log.Error("Error fetching ECR-Metadata from: " + pList[i].Name, exc);
                }
            }

            return pList;
        }

        private ElectronicCashRegisterDTO ReadECRMetadata(ElectronicCashRegisterDTO pECR) {
            // Overwrites any metadata already on the DTO and returns the same instance.
            pECR.ECRMetaData = DriverFactory.Instance.ReadECRMetaData(pECR);

            return pECR;
        }
    }
}
