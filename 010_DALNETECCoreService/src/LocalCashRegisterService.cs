using MiriRex.DTO.Cashregister;
using MiriRex.Helper;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.System.Functions;
using DALNETEC_DataAccessLayer;
using DALNETEC_DataAccessLayer.Helper;
using DALNETEC_ECRWrapper;
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace DALNETEC_Core.Service
{
    /// <summary>
    /// Service for fetching/sotring of cashregisters
    /// </summary>
    public class LocalCashRegisterService : AService, ServiceContract.ICashRegisterService
    {
        /// <summary>
        /// Read once per instance; CashRegisterExists builds the ECRData path from it.
        /// </summary>
        readonly string mAppDataDir = AppConfigHelper.ReadDirectory(DirectoryType.APP_DATA);

        public LocalCashRegisterService() : base("LocalCashRegisterService") { }

        #region Methods

        #region Store

        /// <summary>
        /// Stores the given cashregister
        /// </summary>
        /// <param name="pCashregister">Cashregister to be stored</param>
        public CashRegister Store(CashRegister pCashregister)
        {
            return DaoFactory.Instance.CashRegisterDao.CreateUpdate(pCashregister);
        }

        #endregion //Store

        #region Get


        /// <summary>
        /// pDir is ignored; registers always come from the DAO. Errors are logged and swallowed, so
        /// a failure returns an empty list instead of throwing.
        /// </summary>
        public CashregisterList GetAll(String pDir = "")
        {
            Log.Info("Trying to fetch all ECR");
            MiriRex.DTO.Cashregister.CashregisterList cashregisters = new CashregisterList();
            // Progress runs in two steps: one reported before the DAO call, one after the list is
            // filled.
            InitMainProcess("Lade lokale Kassen", 2);
            ReportMainProgress(1);
            try
            {
                List<CashRegister> croll = DaoFactory.Instance.CashRegisterDao.GetAll();
                // A null result from the DAO is treated as no registers.
                if (croll != null)
                {
                    foreach (CashRegister curr in croll)
                    {
                        cashregisters.Add(curr);
                    }
                }
                ReportMainProgress(1);
            }
            catch (Exception e)
            {
                Log.Error("Fetching of all ECR failed", e);
            }
            finally
            {
                // Runs on success and failure so the progress display is always closed.
                ReportProcessEnded();
            }
            return cashregisters;
        }



        #endregion

        #region CashRegisterExists

        /// <summary>
        /// Checks the file system, not the database: a register exists if any manufacturer folder
        /// under ECRData has a subfolder named exactly like its serial.
        /// </summary>
        public bool CashRegisterExists(CashRegister pCashRegister)
        {
            if (pCashRegister == null) { return false; }
            Log.Info("trying to determine if cashregister: " + pCashRegister.CashregisterModel + " already exists");

            // A null register returns false, but a register without a model or serial throws.
            if (pCashRegister.CashregisterModel == null || String.IsNullOrEmpty(pCashRegister.CashregisterModel.Serial))
            {
                throw new ArgumentException("Serial unknown");
            }
            try
            {
                string[] manufacturerFolders = Directory.GetDirectories(mAppDataDir + "/ECRData");
                foreach (string manufacturerFolder in manufacturerFolders)
                {
                    string[] serialFolders = Directory.GetDirectories(manufacturerFolder);
                    foreach (string serialFolder in serialFolders)
                    {
                        // The serial is the last path segment, e.g. "...\ECRData\Maker\12345"
                        // gives "12345". The comparison is case-sensitive.
                        string[] splitted = serialFolder.Split('\\', '/');
                        string serial = splitted[splitted.Length - 1];
                        if (pCashRegister.CashregisterModel.Serial == serial) { return true; }
                    }
                }
                return false;

            }
            catch (Exception e)
            {
                // A missing ECRData folder or an I/O error counts as not existing rather than
                // failing the caller.
                Log.Error("determination failed. returning false", e);
                return false;
            }

        }
        #endregion
        #region GetBySerial
        /// <summary>
        /// Returns a register by its serial
        /// </summary>
        /// <param name="pSerial">The serial</param>
        /// <returns>Register with the given serial</returns>
        public CashRegister GetBySerial(String pSerial)
        {
            Log.Info("Trying to get a register by its serial");

            try
            {
                // Goes through GetAll, so it shows progress and returns null when GetAll has
                // swallowed a DAO error.
                CashregisterList registers = GetAll();
                if (registers != null)
                {
                    foreach (CashRegister curr in registers)
                    {
                        if (curr != null && curr.CashregisterModel != null)
                        {
                            String currSerial = curr.CashregisterModel.Serial;
                            // An empty stored serial never matches, even when pSerial is empty.
                            // The first match wins if serials repeat.
                            if (!String.IsNullOrEmpty(currSerial) && currSerial == pSerial)
                            {
                                return curr;
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                Log.Error("getting register by serial failed", e);
                // Rethrows after logging, unlike GetAll.
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Reads the driver's metadata from the register's configuration folder and adds each
        /// function's classification, icon and description.
        /// </summary>
        public CashregisterProgrammingMetadata GetECRMetadata(CashRegister pCashRegister)
        {
            CashregisterProgrammingMetadata result = DriverFactory.Instance.ReadECRMetaData(pCashRegister, DaoDirectoryHelper.GetCashregisterConfigurationPath(pCashRegister));
            ServiceFactory.Instance.ECRFunctionService.GetFunctionMetadata(result.AvailableFunctions);
            return result;
        }

        public FunctionDTO GetECRFunctionByName(CashRegister pRegister, string pFunctionName)
        {
            FunctionDTO function = GetECRMetadata(pRegister).GetFunctionByName(pFunctionName);
            if (function != null) { return function; }
            ArgumentException e = new ArgumentException("Function not found: " + pFunctionName);
            Log.Error(e);
            throw e;
        }

        /// <summary>
        /// Skips registers without a model or serial. Duplicates are kept, and a DAO failure yields
        /// an empty list.
        /// </summary>
        public List<string> GetAllSerials()
        {
            CashregisterList registers = GetAll();
            List<string> serials = new List<string>();
            if (registers != null)
            {
                foreach (CashRegister curr in registers)
                {
                    if (curr != null && curr.CashregisterModel != null)
                    {
                        String currSerial = curr.CashregisterModel.Serial;
                        if (!String.IsNullOrEmpty(currSerial))
                        {
                            serials.Add(currSerial);
                        }
                    }
                }
            }
            return serials;

        }

        /// <summary>
        /// Deletes the given register from the database
        /// </summary>
        /// <param name="pCashregister">The register to delete</param>
        public void DeleteCashregister(CashRegister pCashregister)
        {
            if (pCashregister == null)
            {
                throw new ArgumentNullException("pCashregister");
            }
            Log.Info("Deleting " + pCashregister.CashregisterModel);
            DaoFactory.Instance.CashRegisterDao.Delete(pCashregister);
        }

        /// <summary>
        /// Unlike the other overload, this asks the DAO by manufacturer and serial instead of
        /// scanning folders.
        /// </summary>
        public bool CashRegisterExists(string pManufacturer, string pSerial)
        {
            return DaoFactory.Instance.CashRegisterDao.GetBySerial(pManufacturer, pSerial) != null;
        }

        public bool CashregisterSupported(RegisterInfo pRegisterInfo)
        {
            // A register without a software version is never supported, so the manufacturer lookup
            // is skipped.
            if(string.IsNullOrEmpty(pRegisterInfo.SoftwareVersion)) { return false; }
            return DaoFactory.Instance.ManufacturerDao.GetByRegisterInfo(pRegisterInfo) != null;
        }

        #endregion
    }
}
