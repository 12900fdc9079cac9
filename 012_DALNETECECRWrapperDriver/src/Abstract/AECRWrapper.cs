/*
 * Bridges configuration DTOs and the cash register's binary programming files, as a base for
 * register drivers. A subclass registers its supported models and firmware versions and its binary
 * files. SetWorkingDirectory then copies each file into the working directory's PRGMODE folder
 * from PRGINIT or the root, and points every entry there. Read calls the subclass's section
 * readers in a fixed order, feeding earlier results into later ones. WriteConfig calls the section
 * writers and merges the files they return by path. GetBinaryFile gives subclasses a registered
 * file by type, rewound to its start, and needs the working directory set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Info;
using Helper_Versioning.DataTypes;
using Common_Journal.General.Enumerals;

namespace DALNETEC_ECRWrapper.Driver.Abstract
{
    public abstract class AECRWrapper : Interface.IECRWrapper
    {
        /// <summary>
        /// Section readers implemented per register type. Read calls them in a fixed order: the
        /// system configuration's tax rates feed ReadDepartmentConfig, and the PLU and department
        /// results feed the keyboard and pop-up readers.
        /// </summary>
        public abstract CashregisterDepartmerntConfiguration ReadDepartmentConfig(CashRegister pRegister, TaxrateList pTaxes);
        public abstract CashregisterPluConfiguration ReadPluConfig(CashRegister pRegister);
        public abstract CashregisterSystemConfiguration ReadSystemConfig(CashRegister pRegister);
        public abstract ECRLogoConfigurationDTO ReadLogoConfig(CashRegister pRegister);
        public abstract ECRClerkConfiguration ReadClerkConfig(CashRegister pRegister);
        public abstract KeyboardLayoutConfiguration ReadkeyboardConfig(CashRegister pRegister, CashregisterPluConfiguration pPluConfig, CashregisterDepartmerntConfiguration pDepartmentConfig);
        public abstract PopUpAndMacroListConfigurationDTO ReadPopUpAndMacroConfiguration(CashRegister pRegister, CashregisterPluConfiguration pPluConfig);

        /// <summary>
        /// Read calls this first, so a failure here stops the whole read.
        /// </summary>
        public abstract CashregisterProgrammingMetadata GetProgrammingMetadata(CashRegister pRegister);


        public abstract ECRRamAllocationDTO GetRamAllocationFromFile(ECRBinaryFile pECRFile);
        
        
        /// <summary>
        /// Section writers chosen by overload on the DTO type; the combined WriteConfig calls each
        /// one and merges the files they return.
        /// </summary>
        public abstract List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            CashregisterDepartmerntConfiguration pConfig);


        

        public abstract List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            CashregisterPluConfiguration pConfig);

        public abstract List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            CashregisterSystemConfiguration pConfig);

        public abstract List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            ECRLogoConfigurationDTO pConfig);

        public abstract List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            ECRClerkConfiguration pConfig);
        public abstract List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            KeyboardLayoutConfiguration pConfig);

        public abstract List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister,
            PopUpAndMacroListConfigurationDTO pConfig);

        /// <summary>
        /// Built in a static initializer of this class, so every subclass logs under the
        /// AECRWrapper logger name, not its own.
        /// </summary>
        protected static readonly log4net.ILog Log =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public ECRModel CurrentModel { get; set; }

        public double CurrentFirmwareVersion { get; set; } = 0;


        protected string StandardConfigurationDirectory = "PRGMODE";
        /// <summary>
        /// Root working directory, set only by SetWorkingDirectory; GetBinaryFile throws while it
        /// is null or empty.
        /// </summary>
        private string DirectoryName { get; set; }
        public WrapperInfo WrapperInfo { get; set; }
        /// <summary>
        /// Holds at most one entry per ECRConfigurationFileType, because AddBinaryFile replaces by
        /// type.
        /// </summary>
        private List<ECRBinaryConfigurationFile> ConfigurationFiles { get; set; }

        protected AECRWrapper()
        {
            WrapperInfo = new WrapperInfo();
            ConfigurationFiles = new List<ECRBinaryConfigurationFile>();
        }

        /// <summary>
        /// Creates pDir first, so the PRGMODE folder exists before anything is copied into it. The
        /// path is joined by plain concatenation, so pDir must end with a separator.
        /// </summary>
        private bool ConfigurationFileExistInDirectory(string pDir, string pFilename)
        {
            CreateDirectoryIfNotExist(pDir);
            return System.IO.File.Exists(pDir + pFilename);
        }

        private void CreateDirectoryIfNotExist(string pPath)
        {
            // Only forward slashes are turned into the system's separator; the paths built by
            // SetWorkingDirectory mix both kinds.
            pPath = pPath.Replace('/', System.IO.Path.DirectorySeparatorChar);
            if (!System.IO.Directory.Exists(pPath))
            {
                System.IO.Directory.CreateDirectory(pPath);
            }
        }

        /// <summary>
        /// Replaces the whole registry. A later file of the same type takes the earlier one's slot:
        /// [A(type X), B(type Y), C(type X)] ends as [C, B]. Call this before SetWorkingDirectory,
        /// which only redirects files already registered.
        /// </summary>
        protected void SetBinaryFiles(List<ECRBinaryConfigurationFile> pFiles)
        {
            ConfigurationFiles = new List<ECRBinaryConfigurationFile>();
            foreach (ECRBinaryConfigurationFile file in pFiles)
            {
                this.AddBinaryFile(file);
            }
        }



        /// <summary>
        /// Returns the first registered file of pType, rewound to byte 0 so each caller reads from
        /// the start, and creates the working directory and its PRGINIT folder on the way. Throws
        /// if the directory is unset, if no file of that type is registered, or if the file is
        /// missing on disk and either pCreateIfNotExist is false or its FileInfo is null.
        /// </summary>
        protected ECRBinaryConfigurationFile GetBinaryFile(ECRConfigurationFileType pType, bool pCreateIfNotExist = false)
        {
            if (String.IsNullOrEmpty(DirectoryName))
            {
                throw new Exception("Directory is not set");
            }
            string initDirectory = DirectoryName + "/PRGINIT";
            if (!System.IO.Directory.Exists(DirectoryName))
            {
                System.IO.Directory.CreateDirectory(DirectoryName);
            }

            if (!System.IO.Directory.Exists(initDirectory))
            {
                System.IO.Directory.CreateDirectory(initDirectory);
            }
            if (ConfigurationFiles != null)
            {
                foreach (ECRBinaryConfigurationFile file in ConfigurationFiles)
                {
                    if (file != null)
                    {
                        if (file.Type == pType)
                        {
                            if (file.File == null || !file.File.Exists)
                            {

                                if (pCreateIfNotExist && file.File != null)
                                {
                                    // Creates an empty file, then rebuilds the FileInfo from the
                                    // same path so its Exists check below reflects the new file.
                                    file.File.Create().Dispose();
                                    var fname = file.File.FullName;
                                    file.File = new System.IO.FileInfo(fname); //neu laden
                                }
                                else
                                {
                                    throw new Exception("ConfigurationFile does not exist: " + pType.ToString());
                                }

                            }
                            if (file.File.Exists)
                            {
                                file.SetBytePointerPosition(0);
                                return file;

                            }
                        }
                    }
                }
            }
            throw new Exception("FileType of Binary not defined: " + pType.ToString());

        }

        /// <summary>
        /// Appends without a duplicate check, creating WrapperInfo and the version list on first
        /// use.
        /// </summary>
        protected void AddSupportedFw(int pMajor, int pMinor, int pBugFixLevel)
        {
            if (WrapperInfo == null)
            {
                this.WrapperInfo = new WrapperInfo();
            }

            if (WrapperInfo.SupportedFirmwareVersions == null)
            {
                this.WrapperInfo.SupportedFirmwareVersions = new SoftwareVersionNumberList();
            }
            this.WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion(pMajor, pMinor, pBugFixLevel);
        }

        /// <summary>
        /// Same lazy setup as AddSupportedFw; CashRegisterSupported matches against this list.
        /// </summary>
        protected void AddSupportedModel(ECRModel pModel)
        {
            if (WrapperInfo == null)
            {
                this.WrapperInfo = new WrapperInfo();
            }

            if (WrapperInfo.SupportedModels == null)
            {
                this.WrapperInfo.SupportedModels = new List<ECRModel>();
            }
            this.WrapperInfo.SupportedModels.Add(pModel);
        }

        /// <summary>
        /// Any step's failure is logged and rethrown wrapped in a message naming that step, so no
        /// partial configuration is returned. The order matters: the system config comes before
        /// departments for the tax rates, and PLUs and departments come before the keyboard and
        /// pop-up readers that take them.
        /// </summary>
        public virtual CashregisterConfiguration Read(CashRegister pRegister)
        {
            CashregisterConfiguration config = new CashregisterConfiguration();
            try
            {
                config.Metadata = GetProgrammingMetadata(pRegister);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading programming metadata", ex);
                throw new Exception("Error reading programming metadata", ex);
            }

            try
            {
                config.SystemConfiguration = ReadSystemConfig(pRegister);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading systemConfigurationfile", ex);
                throw new Exception("Error reading systemConfigurationfile", ex);
            }

            try
            {
                config.ClerkConfiguration = ReadClerkConfig(pRegister);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading clerkConfigurationfile", ex);
                throw new Exception("Error reading clerkConfigurationfile", ex);
            }

            try
            {
                // Taxes stay null when the system configuration, its tax configuration or its rate
                // list is missing, and the department reader then receives null.
                TaxrateList taxes = null;
                if (config.SystemConfiguration != null)
                {
                    if (config.SystemConfiguration.TaxConfiguration != null)
                    {
                        if (config.SystemConfiguration.TaxConfiguration.TaxRates != null)
                        {
                            taxes = config.SystemConfiguration.TaxConfiguration.TaxRates;
                        }
                    }
                }
                config.DepartmentConfiguration = ReadDepartmentConfig(pRegister, taxes);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading departmentConfigurationFile", ex);
                throw new Exception("Error reading departmentConfigurationFile", ex);
            }


            try
            {
                config.PLUConfiguration = ReadPluConfig(pRegister);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading pluConfigurationFile", ex);
                throw new Exception("Error reading pluConfigurationFile", ex);
            }

            try
            {
                config.LogoConfiguration = ReadLogoConfig(pRegister);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading logoConfigurationfile", ex);
                throw new Exception("Error reading logoConfigurationfile", ex);
            }

            try
            {
                config.KeyboardLayoutConfiguration = ReadkeyboardConfig(pRegister, config.PLUConfiguration, config.DepartmentConfiguration);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading keyboardconfiguration", ex);
                throw new Exception("Error reading keyboardconfiguration", ex);
            }

            try
            {
                config.PopUpAndMacroListConfiguration = ReadPopUpAndMacroConfiguration(pRegister, config.PLUConfiguration);
            }
            catch (Exception ex)
            {
                Log.Error("Error reading PopUpAndMacroConfigurationfile", ex);
                throw new Exception("Error reading PopUpAndMacroConfigurationfile", ex);
            }

            // Outside any try block, so a missing or unregistered Control_Block file surfaces as
            // GetBinaryFile's own exception.
            config.CreationDate = GetCreationDate();

            return config;


        }

        /// <summary>
        /// Dates the configuration by the creation time the file system reports for the registered
        /// Control_Block file.
        /// </summary>
        protected DateTime GetCreationDate()
        {
            var tmpfile = GetBinaryFile(ECRConfigurationFileType.Control_Block);
            if (tmpfile != null && tmpfile.File != null)
            {
                return tmpfile.File.CreationTime;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// pConfig and its DepartmentConfiguration are required, and a department writer failure is
        /// rethrown. Failures in any later section are only logged, so the result can lack that
        /// section's files without any exception reaching the caller.
        /// </summary>
        public virtual List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterConfiguration pConfig)
        {
            if (pConfig == null)
            {
                throw new ArgumentNullException("pConfig");
            }

            if (pConfig.DepartmentConfiguration == null)
            {
                throw new ArgumentException();
            }
            List<ECRBinaryConfigurationFile> returnValue = new List<ECRBinaryConfigurationFile>();

            try
            {
                returnValue.AddRange(WriteConfig(pRegister, pConfig.DepartmentConfiguration));
            }
            catch (Exception e)
            {
                Log.Error("Error writing DepartmentConfiguration: " + e.Message);
                throw;
            }

            try
            {
                // Sorts PLUs by ascending PluID (IDs 5, 2, 9 become 2, 5, 9) and stores the sorted
                // list back into pConfig, so the caller's configuration changes too. A null
                // PLUConfiguration or Plus list throws here and is logged like any other section
                // failure.
                var pluList = pConfig.PLUConfiguration.Plus.Select(r => r).OrderBy(pQ => pQ.PluID).ToList();
                PluList newPluList = new PluList();
                foreach (var pluDTO in pluList)
                {
                    newPluList.Add(pluDTO);
                }
                pConfig.PLUConfiguration.Plus = newPluList;
                returnValue.AddRange(WriteConfig(pRegister, pConfig.PLUConfiguration));
            }
            catch (Exception e)
            {
                Log.Error("Error writing PluConfiguration: " + e.Message);
            }

            try
            {
                returnValue.AddRange(WriteConfig(pRegister, pConfig.SystemConfiguration));
            }
            catch (Exception e)
            {
                Log.Error("Error writing SystemConfig: " + e.Message);
            }
            try
            {
                returnValue.AddRange(WriteConfig(pRegister, pConfig.ClerkConfiguration));
            }
            catch (Exception e)
            {
                Log.Error("Error writing ClerkConfiguration: " + e.Message);
            }
            try
            {
                // Null entries and a null list are skipped here; for the other sections a null
                // list makes AddRange throw, which is caught and logged.
                var files = WriteConfig(pRegister, pConfig.LogoConfiguration);
                if (files != null)
                {
                    foreach (var file in files)
                    {
                        if (file != null)
                        {
                            returnValue.Add(file);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Error writing LogoConfig: " + e.Message);
            }
            try
            {
                returnValue.AddRange(WriteConfig(pRegister, pConfig.KeyboardLayoutConfiguration));
            }
            catch (Exception e)
            {
                Log.Error("Error writing PluConfiguration: " + e.Message);
            }

            try
            {
                returnValue.AddRange(WriteConfig(pRegister, pConfig.PopUpAndMacroListConfiguration));
            }
            catch (Exception e)
            {
                Log.Error("Error writing PluConfiguration: " + e.Message);
            }

            // remove duplicates
            List<ECRBinaryConfigurationFile> newList = new List<ECRBinaryConfigurationFile>();
            // Keeps the first file for each full path and preserves order, so a file returned by
            // several writers appears once: paths [P, Q, P] become [P, Q].
            foreach (var r in returnValue)
            {
                if (!FileListContainsFile(r, newList))
                {
                    newList.Add(r);
                }


            }
            return newList;
        }

        /// <summary>
        /// Matches exact, case-sensitive FileInfo.FullName strings; both entries need a non-null
        /// File.
        /// </summary>
        private static bool FileListContainsFile(ECRBinaryFile pECRBinaryFile,
            IEnumerable<ECRBinaryFile> pNewList)
        {
            foreach (var file in pNewList)
            {
                if (file.File.FullName == pECRBinaryFile.File.FullName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the model name is in SupportedModels and the software version equals one
        /// in SupportedFirmwareVersions. Versions are not tied to models, so any listed version
        /// matches any listed model. A null register, model or version gives false.
        /// </summary>
        public bool CashRegisterSupported(CashRegister pCashRegister)
        {
            if (pCashRegister != null && pCashRegister.CashregisterModel != null && pCashRegister.CashregisterModel.SoftwareVersionNumber != null)
            {
                foreach (var model in WrapperInfo.SupportedModels)
                {
                    if (model == pCashRegister.CashregisterModel.ModelName)
                    {

                        if (WrapperInfo.SupportedFirmwareVersions != null)
                        {
                            foreach (var sv in WrapperInfo.SupportedFirmwareVersions)
                            {

                                if (sv.Equals(pCashRegister.CashregisterModel.SoftwareVersionNumber))
                                {
                                    return true;
                                }

                            }
                        }
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// Sets the root, joined onto the configured projects directory when pRelativePath is true,
        /// and copies each registered file into DirectoryName/PRGMODE. A file already there is left
        /// alone; otherwise it comes from PRGINIT, or from the root if PRGINIT lacks it. Every
        /// entry's FileInfo ends up pointing into PRGMODE, and each entry needs a non-null File
        /// because its Name is read.
        /// </summary>
        public void SetWorkingDirectory(string pDirectory, bool pRelativePath = false)
        {
            if (pRelativePath)
            {
                DirectoryName = System.IO.Path.Combine(AppConfigHelper.ReadDirectory(DirectoryType.Projects), pDirectory);
            }
            else
            {
                DirectoryName = pDirectory;
            }

            string dir = DirectoryName + "/PRGMODE/";
            string initDir = DirectoryName + "/PRGINIT/";
            string mainDir = DirectoryName;
            foreach (var file in ConfigurationFiles)
            {
                var filename = file.File.Name;
                // Check-in buffer and log files are never copied; they only get the PRGMODE path
                // below.
                if (!ConfigurationFileExistInDirectory(dir, filename) && file.Type != ECRConfigurationFileType.CheckinBuffer && file.Type != ECRConfigurationFileType.CheckinLog)
                {
                    try
                    {
                        var src = initDir + filename;
                        var trg = dir + filename;

                        // Source preference: PRGINIT first, then the root directory itself.
                        if (!System.IO.File.Exists(src))
                        {
                            if (!System.IO.File.Exists(System.IO.Path.Combine(mainDir, filename)))
                            {

                                // ist wohl eine neue Datei, wird erst geschrieben
                                file.File = new System.IO.FileInfo(dir + filename);
                                continue;
                            }
                            src = System.IO.Path.Combine(mainDir, filename);
                        }
                        // Copies without overwrite; a failure is logged and rethrown, leaving the
                        // remaining files unstaged.
                        System.IO.File.Copy(src, trg);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                        throw;
                    }
                }

                file.File = new System.IO.FileInfo(dir + filename);
            }


        }

        /// <summary>
        /// Copies the files into PRGMODE for the given directory first, so validation sees those
        /// copies.
        /// </summary>
        public virtual ProgrammingConsistencyCheckResultDTO CheckConsistency(string pDirectory, bool pRelativePath)
        {
            this.SetWorkingDirectory(pDirectory, pRelativePath);
            return CheckConsistency();
        }

        /// <summary>
        /// An exception from Validate is logged as a warning and the file is still added, so
        /// FilesChecked lists every registered file and callers must inspect each file's
        /// Validation.
        /// </summary>
        public ProgrammingConsistencyCheckResultDTO CheckConsistency()
        {
            ProgrammingConsistencyCheckResultDTO resultDto = new ProgrammingConsistencyCheckResultDTO();
            resultDto.FilesChecked = new List<ECRBinaryConfigurationFile>();
            foreach (var file in ConfigurationFiles)
            {
                try

                {
                    file.Validate();

                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                    
                }

                if (!file.Validation.AllSuccess)
                {
                    Console.WriteLine("asd");
                }
                resultDto.FilesChecked.Add(file);
            }
            return resultDto;

        }

        /// <summary>
        /// Replaces an entry of the same type in place, keeping its position, or appends a new one.
        /// </summary>
        private void AddBinaryFile(ECRBinaryConfigurationFile pFile)
        {

            for (int i = 0; i < ConfigurationFiles.Count; i++)
            {
                if (ConfigurationFiles[i].Type == pFile.Type)
                {
                    ConfigurationFiles[i] = pFile;
                    return;
                }
            }
            ConfigurationFiles.Add(pFile);

        }
    }
}
