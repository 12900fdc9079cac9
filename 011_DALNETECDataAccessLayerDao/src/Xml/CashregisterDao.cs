/*
 * Keeps each cash register as one ECR.xml file inside its own folder, grouped by manufacturer and
 * serial. Saving fills in missing metadata, stamps the edit time and serializes the register.
 * Loading by serial starts from a skeleton and reads the stored XML over it. It then fills missing
 * model data and the last integration time from the raw journal and may rename the folder to add a
 * model prefix, so reads can also write XML and move directories. GetAll repeats this for every
 * serial folder of the two listed manufacturers, names unnamed registers and keeps only known
 * models. Delete moves the folder into a timestamped ECRDeleted area.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net.Core;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.BaseData;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.KeyboardType;
using DALNETEC_ECRWrapper;
using MiriRex;
using MiriRex.DTO.Cashregister.DALNETECMetadata;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using CashregisterModel = MiriRex.DTO.Cashregister.ECRModel.CashregisterModel;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
    /// <summary>
    /// XML-backed register store; the inherited serialize and deserialize helpers do the file I/O,
    /// and this class decides where and when it happens.
    /// </summary>
    class CashregisterDao : AXmlDao<CashRegister>, ICashRegisterDao
    {
        /// <summary>
        /// File name of the stored register inside each register folder, shared by reading, writing
        /// and the existence check in GetBySerial.
        /// </summary>
        private const string NAME_OF_ECR_XML = "ECR.xml";
        /// <summary>
        /// Saves a single register; this is also the path that CreateUpdate and the list overloads
        /// use for every write.
        /// </summary>
        public new CashRegister Create(CashRegister pObject)
        {
            if (pObject == null)
            {
                throw new ArgumentNullException("pObject");
            }

            // Used only for the log line; a missing model logs "unknown" instead of throwing.
            string registerName = "unknown";
            if (pObject.CashregisterModel != null)
            {
                registerName = pObject.CashregisterModel.Serial;
            }

            Log.Info("Trying to Store ECR: " + registerName);

            // The stored XML must always carry metadata and base information, so missing parts are
            // created before the save.
            if (pObject.DALNETECMetadata == null)
            {
                pObject.DALNETECMetadata = new DALNETECMetadata();
            }
            // Stamped on every save, so LastEdit records the last write through this method and
            // not the first creation.
            pObject.DALNETECMetadata.LastEdit = DateTime.Now;

            if (pObject.CashregisterBaseInformation == null)
            {
                pObject.CashregisterBaseInformation = new CashregisterBaseInformation();
            }

            // The folder comes from the register itself, so its model (manufacturer and serial)
            // must be set for the path to resolve.
            return StoreXml(pObject);
        }

        /// <summary>
        /// Writes the register into its root folder; errors are logged here and still passed on to
        /// the caller.
        /// </summary>
        private CashRegister StoreXml(CashRegister pRegister)
        {
            try
            {
                string storeDirectory = Helper.DaoDirectoryHelper.GetCashregisterRootPath(pRegister);
                return Serialize(pRegister, storeDirectory, NAME_OF_ECR_XML);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Only the manufacturer and serial of the passed register are needed to find the folder;
        /// the returned object is the deserialized file, not the argument.
        /// </summary>
        private CashRegister ReadXml(CashRegister pRegister)
        {
            try
            {
                string workingDirectory = Helper.DaoDirectoryHelper.GetCashregisterRootPath(pRegister);
                Log.Info("try get cashregister metadata from " + workingDirectory + " ECR.xml");
                return DeSerialize(workingDirectory, NAME_OF_ECR_XML);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Saves registers one by one in list order; if one throws, the ones before it are already
        /// on disk and the rest are not saved.
        /// </summary>
        public new List<CashRegister> Create(List<CashRegister> pObjects)
        {
            if (pObjects == null)
            {
                throw new ArgumentNullException();
            }

            // The method group resolves to the single-register Create, so every element gets the
            // same null checks and time stamp.
            return pObjects.Select(Create).ToList();
        }

        /// <summary>
        /// Create always overwrites the whole XML file, so create and update are the same operation
        /// here.
        /// </summary>
        public CashRegister CreateUpdate(CashRegister pObject)
        {
            return Create(pObject);
        }

        /// <summary>
        /// Same behaviour as the list overload of Create.
        /// </summary>
        public List<CashRegister> CreateUpdate(List<CashRegister> pObjects)
        {
            if (pObjects == null)
            {
                throw new ArgumentNullException();
            }

            return pObjects.Select(Create).ToList();
        }

        public new CashRegister GetByID(long pID)
        {
            throw new NotImplementedException();
        }

        public new CashRegister Update(CashRegister pObject)
        {
            throw new NotImplementedException();
        }

        public new List<CashRegister> Update(List<CashRegister> pObjects)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Does not erase files: it moves the register folder into an archive area under the
        /// application root, keyed by manufacturer, serial and time.
        /// </summary>
        public void Delete(CashRegister pECR)
        {
            // A null register is ignored, while a register without model or metadata throws,
            // because both are needed to build the archive path.
            if (pECR == null) return;

            if (pECR.CashregisterModel == null || pECR.CashregisterModel.Metadata == null)
            {
                throw new Exception("could not delete cashregister");
            }


            string serial = pECR.CashregisterModel.Serial;
            if (string.IsNullOrEmpty(serial))
            {
                throw new ArgumentException("Serial unknown");
            }

            try
            {
                string destinationDir = Helper.DaoDirectoryHelper.GetApplicationRootPath();

                destinationDir += "//ECRDeleted/" + pECR.CashregisterModel.Metadata.Manufacturer.ToString() + "/" + serial;
                // DateTime ticks give every deletion its own subfolder, so the same serial can be
                // deleted several times without a name clash.
                long ticks = DateTime.Now.Ticks;
                var deleteDir = destinationDir + "/" + ticks + "/";

                string sourceDir = Helper.DaoDirectoryHelper.GetCashregisterRootPath(pECR);
                if (string.IsNullOrEmpty(sourceDir))
                {
                    throw new Exception("could not determine sourceDir of cashregister");
                }

                // Only the manufacturer/serial parent is created; the ticks folder must not exist
                // yet, because Directory.Move creates it as the move target.
                if (!Directory.Exists(destinationDir))
                {
                    Directory.CreateDirectory(destinationDir);
                }

                // Moves the whole folder, XML and any other files in it, in one step.
                Directory.Move(sourceDir, deleteDir);

            }
            catch (Exception ex)
            {
                Log.Error("ECR could not be deleted" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Matches on manufacturer and serial only; other fields of the passed register are
        /// ignored.
        /// </summary>
        public bool Exists(CashRegister pObject)
        {
            if (pObject != null
                && pObject.CashregisterModel != null
                && pObject.CashregisterModel.Metadata != null)
            {
                // GetAll reads every register from disk and can write XML or rename folders on the
                // way, so this check is not free of side effects.
                List<CashRegister> all = GetAll();

                if (all != null)
                {
                    foreach (CashRegister cash in all)
                    {
                        if (cash != null
                            && cash.CashregisterModel != null
                            && cash.CashregisterModel.Metadata != null
                            && cash.CashregisterModel.Metadata.Manufacturer == pObject.CashregisterModel.Metadata.Manufacturer
                            && cash.CashregisterModel.Serial == pObject.CashregisterModel.Serial)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads every register whose folder exists under the two known manufacturers, then names
        /// unnamed ones and drops unknown models.
        /// </summary>
        public List<CashRegister> GetAll()
        {
            var result = new List<CashRegister>();

            // No application root means nothing has been stored yet, so an empty list is returned
            // instead of an error.
            var applicationRoot = AppConfigHelper.ReadDirectory(DirectoryType.AppRoot);
            if (!Directory.Exists(applicationRoot))
            {
                return new List<CashRegister>();
            }

            // Only these two manufacturers are scanned; folders of any other manufacturer are
            // never listed.
            var manufacturers = new Dictionary<Manufacturer, List<string>>
            {
                {Manufacturer.Sam4s, new List<string>()},
                {Manufacturer.Sampos, new List<string>()}
            };

            manufacturers[Manufacturer.Sam4s].AddRange(GetSerialsByManufacturer(Manufacturer.Sam4s));
            manufacturers[Manufacturer.Sampos].AddRange(GetSerialsByManufacturer(Manufacturer.Sampos));

            foreach (var keyValuePair in manufacturers)
            {
                Manufacturer manufacturer = keyValuePair.Key;
                List<string> serials = keyValuePair.Value;

                var cashregisterBySerials = GetCashregisterBySerials(manufacturer, serials);

                result.AddRange(cashregisterBySerials);
            }

            // Runs before filtering, so registers that are later dropped as unknown models may
            // still get a name stored.
            GenerateNamesIfNoneExist(result);


            // FilterResult returns a CashregisterList, which is assigned to the List variable
            // here.
            result = FilterResult(result);

            return result;
        }

        /// <summary>
        /// Reads each serial separately; a failed read is logged and skipped so that one broken
        /// register does not stop the rest.
        /// </summary>
        private List<CashRegister> GetCashregisterBySerials(Manufacturer pManufacturer, IEnumerable<string> pSerials)
        {
            var results = new List<CashRegister>();
            if (pSerials != null)
            {
                foreach (var serial in pSerials)
                {
                    Log.Info("trying to read " + pManufacturer.ToString() + " "  +serial);

                    // GetBySerial can return null for a missing folder; that null is added and
                    // later skipped by the naming and filter steps.
                    try
                    {
                        results.Add(GetBySerial(pManufacturer, serial));
                        Log.Info("Success");
                    }
                    catch (Exception ex)
                    {
                        Log.Error("reading of " + serial + " failed. ", ex);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Renames a register folder so its name carries the model prefix the serial helper
        /// computes from the model name.
        /// </summary>
        private void AddPrefixIfNecessary(Manufacturer pManufacturer, string pFolderName, CashRegister pRegister)
        {
            string registerPath = Helper.DaoDirectoryHelper.GetCashregisterRootPath(pManufacturer, pFolderName);
            // When the folder name already has the prefix, the computed name equals the current
            // one and nothing below runs.
            var serialWithPrefix = SerialNumberHelper.AddModelPrefixToSerialNumberIfNotExist(pFolderName,
                pRegister.CashregisterModel.ModelName);

            var currentSerialDirectory = new DirectoryInfo(registerPath);

            if (currentSerialDirectory.Parent == null)
            {
                throw new Exception();
            }

            var newNameSerialDirectory = new DirectoryInfo(currentSerialDirectory.Parent.FullName + "/" + serialWithPrefix);

            // Compares only folder names, both under the same parent directory.
            if (currentSerialDirectory.Name != newNameSerialDirectory.Name)
            {
                Log.Info("Adding model-prefix to " + pFolderName + ":" + serialWithPrefix);

                // The target folder already exists, so the contents are copied into it and the old
                // folder removed; the register object keeps its old serial in this branch.
                if (newNameSerialDirectory.Exists)
                {
                    Log.Warn("cannot create model-prefix, because a cashregister with target-name already exists at " + newNameSerialDirectory.Name);
                    Log.Info("Merging directories");

                    DirectoryHelper.CopyDirectoryRecursive(currentSerialDirectory.FullName, newNameSerialDirectory.FullName);
                    Directory.Delete(currentSerialDirectory.FullName, true);
                }
                else
                {
                    // Plain rename when the target name is free.
                    currentSerialDirectory.MoveTo(newNameSerialDirectory.FullName);

                    var newSerial = newNameSerialDirectory.Name;
                    Log.Info("Updating xml from " + pFolderName + ": NewSerial -> " + newSerial);

                    // The serial is changed to the new folder name before saving, so the stored
                    // XML carries the renamed serial.
                    pRegister.CashregisterModel.Serial = newSerial;
                    StoreXml(pRegister);
                }
            }
        }

        /// <summary>
        /// Keeps a register only when it has model metadata and the manufacturer store reports its
        /// model as known; nulls and incomplete registers are dropped.
        /// </summary>
        private static CashregisterList FilterResult(IReadOnlyCollection<CashRegister> pResult)
        {
            var results = new CashregisterList();

            if (pResult != null)
            {
                Log.Info("Filtering cashregister. Count " + pResult.Count);
                foreach (CashRegister register in pResult)
                {
                    if (register != null && register.CashregisterModel != null && register.CashregisterModel.Metadata != null)
                    {
                        var model = register.CashregisterModel;
                        // Registers whose model is not known to the manufacturer store stay on
                        // disk but are left out of the result.
                        if (DaoFactory.Instance.ManufacturerDao.ModelExists(model))
                        {
                            results.Add(register);
                        }
                    }
                }
            }
            Log.Info("Cashregister filtered. New Count: " + results.Count);

            return results;
        }

        /// <summary>
        /// Gives every register without a name a default one and saves it at once, replacing the
        /// list entry with the saved object.
        /// </summary>
        private void GenerateNamesIfNoneExist(IList<CashRegister> pResult)
        {
            if (pResult == null) return;

            for (var i = 0; i < pResult.Count; i++)
            {
                CashRegister register = pResult[i];
                if (register != null)
                {
                    if (register.CashregisterBaseInformation == null)
                    {
                        register.CashregisterBaseInformation = new CashregisterBaseInformation();
                    }
                    if (string.IsNullOrEmpty(register.CashregisterBaseInformation.Name))
                    {
                        // The number is the list size, not the position: with three registers,
                        // each unnamed one becomes "Kasse 3".
                        register.CashregisterBaseInformation.Name = "Kasse " + pResult.Count;
                        // Saves immediately, so listing registers writes ECR.xml for each one that
                        // had no name.
                        pResult[i] = CreateUpdate(register);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the driver for this register's programming metadata and returns only its keyboard
        /// part.
        /// </summary>
        public KeyboardLayoutMetadata GetKeyboardLayoutMetadataByModel(CashRegister pCashregister)
        {
            if (pCashregister == null)
            {
                throw new ArgumentNullException("pCashregister");
            }
            CashregisterModel registerInformation = pCashregister.CashregisterModel;

            if (registerInformation == null)
            {
                throw new ArgumentException();
            }

            // A missing or zero software version throws before any driver is requested.
            if (registerInformation.SoftwareVersionNumber == null || registerInformation.SoftwareVersionNumber.IsZeroVersion())
            {
                throw new NotImplementedException();
            }

            return DriverFactory.Instance.GetDriver(pCashregister).GetProgrammingMetadata(pCashregister).Keyboard;
        }


        /// <summary>
        /// Returns null when the register folder does not exist; otherwise loads the XML and fills
        /// gaps from the journal, saving each change.
        /// </summary>
        public CashRegister GetBySerial(Manufacturer pManufacturer, string pSerial)
        {
            var workingDirectory = Helper.DaoDirectoryHelper.GetCashregisterRootPath(pManufacturer, pSerial);
            if (!Directory.Exists(workingDirectory))
            {     
                return null;
            }

            Log.Info("Getting cashregister by serial: " + pSerial + ". Assumed path: " + workingDirectory);
            // The skeleton carries manufacturer and serial so that ReadXml can work out the folder
            // path.
            CashRegister result = CreateNewCashregister(pManufacturer, pSerial);
            try
            {
                // When no stored XML exists, the failed read is logged and the skeleton is kept, so
                // the later steps fill in and store data for the skeleton instead.
                result = ReadXml(result);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // An existing but unreadable ECR.xml is passed on as an error; only a missing file
                // falls through to the skeleton.
                if (File.Exists(Path.Combine(workingDirectory, NAME_OF_ECR_XML)))
                {
                    throw;
                }
            }

            if (result == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(workingDirectory))
            {
                return null;
            }

            if (!Directory.Exists(workingDirectory))
            {
                return null;
            }

            // Without a model or keyboard type the model is rebuilt from the journal and saved;
            // errors there are logged and the register is still returned.
            if (result.CashregisterModel == null || result.CashregisterModel.KeyboardType == null)
            {
                UpdateCashregisterXmlByJournalInfo(result, pManufacturer, pSerial);
            }

            // Metadata is looked up by model name and software version and stays null when no
            // known model matches.
            if (result.CashregisterModel != null && result.CashregisterModel.Metadata == null)
            {
                result.CashregisterModel.Metadata = GetModelMetadata(result.CashregisterModel);
            }

            // MinValue marks that no integration time was ever recorded, so the journal is
            // consulted only then.
            if (result.DALNETECMetadata == null || result.DALNETECMetadata.LastDataIntegration == DateTime.MinValue)
            {
                UpdateLastDataIntegrationByJournal(result, pManufacturer, pSerial);
            }


            // Runs after the journal updates, so the folder rename and the final save see the
            // completed model.
            AddPrefixIfNecessary(pManufacturer, pSerial, result);
    
            Log.Info("Result: " + result);

            return result;
        }

        /// <summary>
        /// Takes the creation time of a raw journal file as the last integration time and saves it;
        /// without a journal folder or files nothing changes.
        /// </summary>
        private void UpdateLastDataIntegrationByJournal(CashRegister pCashregister, Manufacturer pManufacturer, string pSerial)
        {
            string rawJournalDir = Helper.DaoDirectoryHelper.GetRawJournalDir(pManufacturer, pSerial);

            if (!string.IsNullOrEmpty(rawJournalDir) && Directory.Exists(rawJournalDir))
            {
                // Uses the last entry returned by Directory.GetFiles; an empty folder gives null
                // and leaves the register untouched.
                string ecrjournal = Directory.GetFiles(rawJournalDir).LastOrDefault();

                if (!string.IsNullOrEmpty(ecrjournal))
                {
                    FileInfo fileInfo = new FileInfo(ecrjournal);
                    if (pCashregister.DALNETECMetadata == null)
                    {
                        pCashregister.DALNETECMetadata = new DALNETECMetadata();
                    }

                    pCashregister.DALNETECMetadata.LastDataIntegration = fileInfo.CreationTime;
                    this.StoreXml(pCashregister);
                }
            }
        }

        /// <summary>
        /// Replaces the whole model with one built from the journal and saves it; any error is
        /// logged and swallowed, leaving the previous model in place.
        /// </summary>
        private void UpdateCashregisterXmlByJournalInfo(CashRegister pCashregister, Manufacturer pManufacturer, string pSerial)
        {
            try
            {
                pCashregister.CashregisterModel = GetCashregisterInformationFromJournal(pManufacturer, pSerial);
                StoreXml(pCashregister);
            }
            catch (Exception ex)
            {
                Log.Error("Cashregister could not be updated", ex);
            }
        }

        /// <summary>
        /// Returns the metadata of the matching known model, or null when the manufacturer store
        /// has none.
        /// </summary>
        private static CashregisterModelMetadata GetModelMetadata(CashregisterModel pModel)
        {
            if (pModel == null)
            {
                throw new ArgumentNullException();
            }

            CashregisterModel availableModel = DaoFactory.Instance.ManufacturerDao.GetModel(pModel.ModelName, pModel.SoftwareVersionNumber);

            if (availableModel != null)
            {
                return availableModel.Metadata;
            }

            return null;
        }

        /// <summary>
        /// Builds a model from the register information in the raw journal; with no journal it
        /// returns an empty model with no serial.
        /// </summary>
        private static CashregisterModel GetCashregisterInformationFromJournal(Manufacturer pManufacturer, string pSerial)
        {
            var result = new CashregisterModel();

            var registerData = DaoFactory.Instance.RawCashregisterJournalDao.GetBySerial(pManufacturer, pSerial, false);
            if (registerData != null)
            {
                // The journal's data producer must be register information; any other type or null
                // throws below.
                var info = registerData.GetDataProducer() as Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo;

                if (info == null)
                {
                    throw new Exception("RegisterInfo not set");
                }

                var availableModel = DaoFactory.Instance.ManufacturerDao.GetByRegisterInfo(info);

                // If no known model matches the register information, the returned model stays
                // empty, so GetBySerial later finds it without a keyboard type again.
                if (availableModel != null)
                {
                    result.Serial = pSerial;
                    if (result.Metadata == null)
                    {
                        result.Metadata = new CashregisterModelMetadata();
                    }
                    result.Metadata = availableModel.Metadata;

                    if (result.KeyboardType == null)
                    {
                        result.KeyboardType = new KeyboardMetadata();
                    }
                    result.KeyboardType.KeyboardKeyType = ParseKeyboardTypeString(info.KeyboardType);

                    result.ModelName = ModelName2EnumConverter.Convert(info.CashregisterModel);
                    result.SoftwareVersionNumber = FirmwareVersionString2SoftwareVersionConverter.Convert(info.SoftwareVersion);
                }

            }
            else
            {
                Log.Warn("No journal found for cashregister: " + pSerial);
            }



            return result;
        }

        /// <summary>
        /// Maps the journal's keyboard text to a key type, ignoring case; null or empty text gives
        /// Unknown.
        /// </summary>
        private static KeyboardKeyType ParseKeyboardTypeString(string pAsString)
        {
            if (string.IsNullOrEmpty(pAsString))
            {
                return KeyboardKeyType.Unknown;
            }

            // "stroke" and "hub" both map to Hub.
            if (pAsString.ToLower() == "stroke")
            {
                return KeyboardKeyType.Hub;
            }

            if (pAsString.ToLower() == "flat")
            {
                return KeyboardKeyType.Flat;
            }

            if (pAsString.ToLower() == "hub")
            {
                return KeyboardKeyType.Hub;
            }

            // Any other text throws, which ends the journal update for that register through the
            // caller's catch.
            throw new NotImplementedException();
        }

        /// <summary>
        /// String overload: both arguments must be non-empty, then the manufacturer name is turned
        /// into the enum.
        /// </summary>
        public CashRegister GetBySerial(string pManufacturer, string pSerial)
        {
            if (string.IsNullOrEmpty(pManufacturer))
            {
                throw new ArgumentNullException("pManufacturer");
            }
            if (string.IsNullOrEmpty(pSerial))
            {
                throw new ArgumentNullException("pSerial");
            }

            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a member of Manufacturer.
            var manufacturer = (Manufacturer)Enum.Parse(typeof(Manufacturer), pManufacturer);


            return this.GetBySerial(manufacturer, pSerial);
        }

        /// <summary>
        /// Lists the serials of one manufacturer as the names of the direct subfolders of its root
        /// folder.
        /// </summary>
        private static List<string> GetSerialsByManufacturer(Manufacturer pManufacturer)
        {
            string manuFacturerRootDir = Helper.DaoDirectoryHelper.GetManufacturerRootPath(pManufacturer);

            // An unset manufacturer root counts as a configuration error, while a configured but
            // missing folder just gives no serials.
            if (string.IsNullOrEmpty(manuFacturerRootDir))
            {

                throw new Exception("No manufacturer directory for: " + pManufacturer.ToString());
            }

            var result = new List<string>();

            if (!Directory.Exists(manuFacturerRootDir))
            {
                return result;
            }

            // Every subfolder counts as a serial, whether or not it holds an ECR.xml; GetBySerial
            // handles folders without one.
            foreach (var subDir in Directory.GetDirectories(manuFacturerRootDir))
            {
                var directory = new DirectoryInfo(subDir);
                result.Add(directory.Name);
            }

            return result;
        }

        /// <summary>
        /// Minimal register with only manufacturer and serial, enough to locate its folder before
        /// anything is read.
        /// </summary>
        private static CashRegister CreateNewCashregister(Manufacturer manufacturer, string serial)
        {
            var result =  new CashRegister
            {
                CashregisterModel = new CashregisterModel
                {
                    Metadata = new CashregisterModelMetadata
                    {
                        Manufacturer = manufacturer
                    },

                    Serial = serial                
                }
            };

            return result;
        }
    }
}
