using System;
using System.Collections.Generic;
using System.Linq;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using System.IO;
using MiriRex.DTO.ConfigurationTypes;
using DALNETEC_DataAccessLayer.Dao.Interface;
using MiriRex.Helper;
using MiriRex.DTO.Configuration;
using System.Xml.Serialization;
using DALNETEC_DataAccessLayer.Exceptions;
using System.Xml;
using MiriRex.DTO.Cashregister;
using System.Globalization;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
    /// <summary>
    /// Stores register configurations as one XML file per snapshot in the register's Configuration
    /// folder. Only creating and reading history are implemented.
    /// </summary>
    class ConfigurationDao : AXmlDao<ECRConfigurationDTO>, IConfigurationDao
    {

        public static string PreInterpretedConfigurationDirectoryName
        {
            get
            {
                return "Configuration";
            }
        }

        /// <summary>
        /// Creates the specified configuration file in the dir of the Cashregister object
        /// </summary>
        /// <param name="pObject"></param>
        public ECRConfigurationDTO Create(ECRConfigurationDTO pObject)
        {
            // The cast can only fail on null here, so this check turns a null argument into a null
            // result instead of an exception.
            ECRConfigurationDTO template = (pObject as ECRConfigurationDTO);
            if (template == null)
            {
                return null;
            }

            string rootDir = AppConfigHelper.ReadDirectory(DirectoryType.AppdataDir);
            if (template.BelongsToCashregister != null)
            {
                // The path is joined without a separator after rootDir, so FilesystemPath or the
                // AppdataDir setting must supply it.
                rootDir = rootDir+template.BelongsToCashregister.FilesystemPath + "/" + PreInterpretedConfigurationDirectoryName;
            }
            else
            {
                throw new ArgumentException("Cashregister is unknown");
            }
            // Overwrites any creation date the caller set. The saved file therefore always carries
            // the time of writing.
            template.CreationDate = DateTime.Now;
            while (File.Exists(rootDir + "/" + template.CreationDate.Ticks.ToString(CultureInfo.InvariantCulture) + ".xml"))
            {
                template.CreationDate = template.CreationDate.AddTicks(1);
            }
            // The file name is the creation time in ticks, so names sort in time order; the date
            // is moved on by single ticks until the name is not yet taken.
            string fileName = template.CreationDate.Ticks.ToString(CultureInfo.InvariantCulture) + ".xml";
            return Serialize(template,rootDir, fileName);
        }
       /// <summary>
       /// Creates the specified configuration files.
       /// </summary>
       /// <param name="pObjects"></param>
        public List<ECRConfigurationDTO> Create(List<ECRConfigurationDTO> pObjects)
        {
            // Any exception stops the loop, leaving earlier files already written. The input list
            // is returned, and its items now have CreationDate set.
            foreach (ECRConfigurationDTO pObject in pObjects)
            {
                this.Create(pObject);
            }
            return pObjects;
        }

        public ECRConfigurationDTO CreateUpdate(ECRConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public List<ECRConfigurationDTO> CreateUpdate(List<ECRConfigurationDTO> pObjects)
        {
            throw new NotImplementedException();
        }

        public ECRConfigurationDTO Get(ECRConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public ECRConfigurationDTO GetByName(string pName)
        {
            throw new NotImplementedException();
        }

        public ECRConfigurationDTO GetByID(long pID)
        {
            throw new NotImplementedException();
        }

        public ECRConfigurationDTO Update(ECRConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public List<ECRConfigurationDTO> Update(List<ECRConfigurationDTO> pObjects)
        {
            throw new NotImplementedException();
        }

        public void Delete(ECRConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public bool Exists(ECRConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public List<ECRConfigurationDTO> GetAll()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// returns the configurations stored in the configuration directory of the given cashregister (pRegister.FilesystemPath)
        /// </summary>
        /// <param name="pRegister"></param>
        /// <param name="pMaxCount"></param>
        /// <returns></returns>
        public ConfigurationHistoryDTO GetFullConfigurationHistory(ElectronicCashRegisterDTO pRegister, int pMaxCount)
        {
            if (pRegister == null) throw new ArgumentNullException("pRegister");
           
            // Uses backslash separators, unlike Create, which uses "/". Both resolve on Windows.
            string configDir = AppConfigHelper.ReadDirectory(DirectoryType.AppdataDir) + @"\" + pRegister.FilesystemPath + @"\Configuration";
            var configs= this.GetAllConfigurationOfDirectory(configDir,pMaxCount);
            // Deserialized files do not know their register, so each config is linked back to the
            // register that was asked for.
            foreach (ECRConfigurationDTO config in configs)
            {
                config.BelongsToCashregister = pRegister;
            }
            return new ConfigurationHistoryDTO() { Configs = configs };
        }

        public void IntegrateFilesIntoCashregister(ElectronicCashRegisterDTO pRegister, List<FileInfo> pFiles)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads at most a 1000 limit that GetAllConfigurationOfDirectory never applies. Unreadable
        /// files are moved to trash as a side effect.
        /// </summary>
        public ECRConfigurationDTO GetLastConfiguration(ElectronicCashRegisterDTO pCr)
        {
            var historyOfConfig = this.GetAllConfigurationOfDirectory(AppConfigHelper.ReadDirectory(DirectoryType.AppdataDir)+@"\" + pCr.FilesystemPath + @"\Configuration",1000);
            if (historyOfConfig.Count > 0)
            {
                // Order is by the stored CreationDate, not by file name, so a file that was edited
                // or copied still ranks by its content.
                return historyOfConfig.OrderByDescending((pX) => { return pX.CreationDate; }).FirstOrDefault();
            }
            // Throws when no readable configuration exists, including when the folder is missing,
            // because listing failures yield an empty list.
            throw new Exception("no valid configuration found");

        }




        /// <summary>
        /// Reads the creation date or latest change of: 
        /// -Journals of the given cashregister
        /// -Backed up files in outgoing directory
        /// </summary>
        /// <param name="pCashRegister">The p cash register.</param>
        public DateTime ReadLatestDateOfBinaries(ElectronicCashRegisterDTO pCashRegister)
        {
            // Throws a NullReferenceException, not an ArgumentException, when pCashRegister itself
            // is null.
            if (string.IsNullOrEmpty(pCashRegister.FilesystemPath)) throw new ArgumentException("FileSystemPath of cashregister is unknown");
            string rootDir = AppConfigHelper.ReadDirectory(DirectoryType.AppdataDir);
            if (string.IsNullOrEmpty(rootDir)) throw new Exception("AppdataDir is not set");

            string cashRegPath = rootDir + @"\" + pCashRegister.FilesystemPath;
            
            List<string> toConsider = new List<string>();
            toConsider.Add(cashRegPath + @"\integrations");
            toConsider.Add(cashRegPath + @"\outgoing");
            
            List<DateTime> dates = new List<DateTime>();

            // A directory that is missing, empty or has an unparseable subfolder name is logged
            // and skipped, so one bad folder does not hide the other's date.
            foreach (string dir in toConsider)
            {
                try
                {
                    try
                    {
                        DateTime maxDate = this.ReadLatestDateBinariesOfDirectory(dir);
                        dates.Add(maxDate);
                    }
                    catch (Exception ex) {
                        Log.Warn(ex);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                }
            }
            // With no usable date the result is DateTime.MinValue (1 Jan 0001), which callers can
            // treat as "never".
            if (dates.Count < 1)
            {
                dates.Add(new DateTime(1, 1, 1));
            }
            return dates.OrderByDescending((pX) => { return pX; }).FirstOrDefault();
            
        }

        private DateTime ReadLatestDateBinariesOfDirectory(string pDir)
        {
            if (!Directory.Exists(pDir)) throw new ArgumentException("Directory not exists");
            
            // Reads subdirectory names, not files. Each backup or integration is a folder named
            // after its timestamp.
            string[] files = Directory.GetDirectories(pDir);

            if (!files.Any()) throw new ArgumentException("no configurations in directory");
            List<DateTime> modifDates = new List<DateTime>();

            foreach (string filename in files)
            {
                string[] parts = filename.Split(new char[] { '\\' });
                string dirName = parts[parts.Length - 1];
                // Folder names cannot hold ':', so '_' stands in for it. The zone marker 'z' is
                // dropped, which makes the parse yield an unspecified-kind time. For example,
                // "2015-03-02T10_15_00Z" becomes "2015-03-02T10:15:00". Any other 'z' in the name
                // is also removed.
                dirName = dirName.Replace("_",":").Replace("z", "").Replace("Z", "");
                // One name that fails to parse throws for the whole directory, and the caller then
                // ignores that directory.
                DateTime d = DateTime.Parse(dirName,CultureInfo.InvariantCulture);
                modifDates.Add(d);
            }

            return modifDates.OrderByDescending((pX) => { return pX; }).FirstOrDefault();
        }

        public bool HasAnyConfigurations(ElectronicCashRegisterDTO pCr)
        {
            
            // This path is relative and lacks the AppdataDir prefix that the other readers use, so
            // it resolves against the process working directory.
            string configurationDir = pCr.FilesystemPath + "/Configuration";
            var configs = this.GetAllFilenames(configurationDir);
            return configs.Any();
        }

        /// <summary>
        /// Never throws: a missing or unreadable directory yields an empty list and a warning.
        /// </summary>
        private IEnumerable<string> GetAllFilenames(string pDirectory)
        {
            string[] filenames = new string[] { };
            try
            {
                filenames = Directory.GetFiles(pDirectory);
            }
            catch (Exception ex)
            {
                Log.Warn("Listing of filenames failed in template Directory. Ex: " + ex.Message);
            }

            return filenames.ToList();
        }

        public static string CleanInvalidXmlCharacters(string pXML)
        {
            // Strips the backspace character reference first, because it is valid XML syntax but
            // refers to a character XML 1.0 forbids. Raw characters are then filtered one by one.
            // Chars of a surrogate pair are each rejected on their own, so characters outside the
            // BMP are dropped too.
            pXML = pXML.Replace("&#x8;", "");
            var validXmlchars = pXML.Where(XmlConvert.IsXmlChar).ToArray();
            
            return new string(validXmlchars);
        }

        /// <summary>
        /// Reads a configuration from the given XML file.
        /// If the XML cannot be read and pTryFixXML is set, invalid characters are removed from the file and reading is retried once.
        /// </summary>
        public ECRConfigurationDTO GetTemplateByFilename(string pFilename, bool pTryFixXML = true)
        {
            FileStream fileStream = null;
            ECRConfigurationDTO template = null;
            try
            {
                // Opened for reading only, so a read-only install folder works; the file must not
                // be held open for writing elsewhere.
                fileStream = new FileStream(pFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ECRConfigurationDTO));

                //Deserialize XML templates
                try
                {
                    // XmlSerializer wraps XML parse errors in InvalidOperationException, so only
                    // those trigger the repair path.
                    template = (ECRConfigurationDTO)xmlSerializer.Deserialize(fileStream);
                }
                catch (InvalidOperationException ex)
                {
                    Log.Warn(ex);
                    if (pTryFixXML)
                    {
                        Log.Info("Try fixing XML");
                        // The stream must be closed before the file is rewritten. The finally
                        // block closes it again, which is harmless.
                        fileStream.Close();
                        
                        var xmlSource = File.ReadAllText(pFilename);
                         xmlSource = CleanInvalidXmlCharacters(xmlSource);
                         // Writes the cleaned text back over the original, so the repair is
                         // permanent even if the retry still fails.
                         FileHelper.WriteFile(pFilename,xmlSource);
                        // The retry passes false, so repair is tried only once and the recursion
                        // ends. If deserialization fails without repair, null is returned rather
                        // than an exception.
                        template = GetTemplateByFilename(pFilename,false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warn("XMLConfiguration could not be read. " + ex.Message);
                throw;
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
            }
            return template;
        }

        private List<ECRConfigurationDTO> GetAllConfigurationOfDirectory(string pPath,int pMaxCount)
        {
            string location = pPath;
            List<ECRConfigurationDTO> configs = new List<ECRConfigurationDTO>();
            
            foreach (var filename in GetAllFilenames(location))
            {
                ECRConfigurationDTO ecrConfiguration;
                try
                {
                   ecrConfiguration = GetTemplateByFilename(filename, true);
                    // A null result means the file failed to parse. It is moved away so later
                    // reads skip it.
                    if (ecrConfiguration == null)
                    {
                        MoveConfigurationFileToTrash(filename, pPath);
                        continue;//if configuration couldnt be read continue with next file
                   
                    }
                }
                catch(Exception ex)
                {
                    // A failure inside MoveConfigurationFileToTrash is not caught here and ends
                    // the whole listing.
                    Log.Error("Could not read configuration: " + filename, ex);
                    MoveConfigurationFileToTrash(filename, pPath);
                     continue;//if configuration couldnt be read continue with next file
                }


               // FixPopUpList changes the object in place. Numbering and placeholder removal
               // happen on every read, not at save time.
               ecrConfiguration = this.FixPopUpList(ecrConfiguration);
               // Keeps the source path so later code can find the file the object came from.
               ecrConfiguration.FileSystempath = filename;
               configs.Add(ecrConfiguration);
            }

            return configs;
        }

        private void MoveConfigurationFileToTrash(string pFile, string pRootPath)
        {
            if (string.IsNullOrWhiteSpace(pFile))throw new ArgumentNullException("pFile");
            if (string.IsNullOrWhiteSpace(pRootPath)) throw new ArgumentNullException("pRootPath");

            var filenameParts = pFile.Split(new char[]{'\\'});
            // Only '\' is treated as a separator, so a path built with '/' keeps its folders in
            // the name and the move target becomes invalid.
            string filename =  filenameParts[filenameParts.Length -1];
            var trashFolder = pRootPath + @"\deleted";
            if (!Directory.Exists(trashFolder))
            {
                Directory.CreateDirectory(trashFolder);
            }
            // File.Move throws if a file with that name already exists in the deleted folder.
            File.Move(pFile, trashFolder + @"\"+filename);
        }

        /// <summary>
        /// add ListNumber and complete Configurationobject
        /// </summary>
        /// <param name="pConfig"></param>
        /// <returns></returns>
        private ECRConfigurationDTO FixPopUpList(ECRConfigurationDTO pConfig)
        {
            if (pConfig == null) throw new ArgumentNullException("pConfig");

            #region marco

            // List numbers are one-based positions in the list, so the first macro gets ListNumber
            // 1. Reordering the list renumbers entries on the next read.
            if (pConfig.PopUpAndMacroListConfiguration != null && pConfig.PopUpAndMacroListConfiguration.Macros != null)
            {
                for (var idx = 0; idx < pConfig.PopUpAndMacroListConfiguration.Macros.Count;idx ++)
                {
                    MacroDTO macro = pConfig.PopUpAndMacroListConfiguration.Macros[idx];
                    macro.ListNumber = idx + 1;

                    // Macro.Functions must not be null when macros exist, otherwise a
                    // NullReferenceException occurs.
                    for (var functionIdx = 0; functionIdx < macro.Functions.Count;functionIdx ++ )
                    {
                        if (macro.Functions[functionIdx] != null)
                        {
                            FunctionDTO fun = macro.Functions[functionIdx];
                            // An entry with both codes zero counts as empty. It is set to null
                            // rather than removed, so slot positions are kept.
                            if (fun.InternalFunctionCode == 0 && fun.ExternalFunctionCode == 0)
                            {
                                //Entry was not really empty (Toxik 9120) but random data byte -> no function existing.
                                macro.Functions[functionIdx] = null;
                            }
                        }
                    }
                }
            }
            

            #endregion

            #region popupList

            
            if (pConfig.PopUpAndMacroListConfiguration != null && pConfig.PopUpAndMacroListConfiguration.PopUpFunctionLists != null)
            {
                for (var idx = 0; idx < pConfig.PopUpAndMacroListConfiguration.PopUpFunctionLists.Count; idx++)
                {
                    PopUpFunctionListDTO popUpTemplate = pConfig.PopUpAndMacroListConfiguration.PopUpFunctionLists[idx];
                    popUpTemplate.ListNumber = idx + 1;

                    for (var functionIdx = 0; functionIdx < popUpTemplate.Functions.Count;functionIdx++ )
                    {
                        if (popUpTemplate.Functions[functionIdx] != null)
                        {
                            FunctionDTO fun = popUpTemplate.Functions[functionIdx];
                            if (fun.InternalFunctionCode == 0 && fun.ExternalFunctionCode == 0)
                            {
                                //Entry was not really empty (Toxik 9120) but random data byte -> no function existing.
                                popUpTemplate.Functions[functionIdx] = null;
                            }
                        }
                        
                    }

                }
            }
                #endregion

            #region pluList

            if (pConfig.PopUpAndMacroListConfiguration != null && pConfig.PopUpAndMacroListConfiguration.PopUpPluLists != null)
            {
                for (var idx = 0; idx < pConfig.PopUpAndMacroListConfiguration.PopUpPluLists.Count; idx++)
                {
                    PopUpPluListDTO popUpTemplate = pConfig.PopUpAndMacroListConfiguration.PopUpPluLists[idx];
                    popUpTemplate.ListNumber = idx + 1;

                    for (var pluIdx = 0; pluIdx < popUpTemplate.Plus.Count;pluIdx++ )
                    {
                        if (popUpTemplate.Plus[pluIdx] != null)
                        {
                            PluDTO plu = popUpTemplate.Plus[pluIdx];
                            // A PLU ID of zero marks an empty slot. It is set to null so the
                            // indexes of the other slots stay the same.
                            if (plu.PluID == 0)
                            {
                                //Entry was not really empty (Toxik 9120) but random data byte -> no function existing.
                                popUpTemplate.Plus[pluIdx] = null;
                            }
                        }
                    }
                }
            }

            #endregion

            return pConfig;
        }
    }
};
