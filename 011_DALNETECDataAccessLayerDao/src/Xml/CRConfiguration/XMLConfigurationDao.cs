/*
 * Stores and loads cash register configurations as XML files, with one folder per register and one
 * file per saved configuration, named by its creation ticks. Create serialises a configuration,
 * then rewrites the file through FixChars so that characters illegal in XML 1.0 are removed.
 * Reading goes through GetAllConfigurationOfDirectory, which deserialises every file via
 * GetTemplateByFilename with one sanitising retry on parse errors, fills empty tax rates and
 * renumbers popup and macro lists. GetConfigurationByCashregister then sorts the results newest
 * first or falls back to a bundled standard file. A separate method imports legacy configurations
 * through the register's driver.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using DALNETEC_DataAccessLayer.Helper;
using DALNETEC_ECRWrapper;

namespace DALNETEC_DataAccessLayer.Dao.Xml.CRConfiguration
{
    internal class XMLConfigurationDao : AXmlDao<CashregisterConfiguration>, IConfigurationDao
    {
        #region public methods

        /// <summary>
        /// Sets CreationDate on the passed object itself, so the caller's instance carries the new
        /// date; a null argument returns null and writes nothing.
        /// </summary>
        public CashregisterConfiguration Create(CashregisterConfiguration pObject)
        {
            CashregisterConfiguration toSerialize = pObject;

            if (toSerialize == null)
            {
                return null;
            }

            // Throws when no directory can be determined for the register, before any file is
            // touched.
            string directory = PrepareDirectoryByCashregister(pObject.BelongsToCashregister);

            toSerialize.CreationDate = System.DateTime.Now;
            while (File.Exists(directory + "/" + toSerialize.CreationDate.Ticks.ToString(CultureInfo.InvariantCulture) + ".xml"))
            {
                toSerialize.CreationDate = toSerialize.CreationDate.AddTicks(1);
            }

            // File names are the creation ticks in invariant culture, e.g. 638000000000000000.xml;
            // the date is moved on by single ticks until the name is not yet taken.
            string filename = toSerialize.CreationDate.Ticks.ToString(CultureInfo.InvariantCulture) + ".xml";

            // Serialize comes from the base class; FixChars then reopens the written file and
            // rewrites it sanitised, so it relies on the serialised output already being on disk.
            CashregisterConfiguration result = Serialize(toSerialize, directory, filename);
            FixChars(directory + "/" + filename);

            return result;
        }




        /// <summary>
        /// Saves the elements in order through the single-item Create, which updates each element's
        /// CreationDate and skips null elements; the same list instance is returned, and a null
        /// list returns null.
        /// </summary>
        public List<CashregisterConfiguration> Create(List<CashregisterConfiguration> pObjects)
        {
            if (pObjects != null)
            {
                foreach (var item in pObjects)
                {
                    Create(item);
                }
            }

            return pObjects;
        }

        public CashregisterConfigurationList GetConfigurationByCashregister(CashRegister pRegister, int pMaxCount)
        {
            if (pRegister == null)
            {
                throw new ArgumentNullException("pRegister");
            }

            CashregisterConfigurationList resultset = new CashregisterConfigurationList();

            string directory = DaoDirectoryHelper.GetCashregisterConfigurationPath(pRegister);

            List<CashregisterConfiguration> configurationsByCashRegister = GetAllConfigurationOfDirectory(directory, pMaxCount);

            // When no configuration was saved (missing folder, empty folder or only unreadable
            // files), the result holds at most the bundled standard programming, or is empty if
            // that file is absent too.
            if (configurationsByCashRegister == null || configurationsByCashRegister.Count < 1)
            {
                CashregisterConfiguration standardProgramming = GetStandardProgrammingByRegister(pRegister);
                if (standardProgramming != null)
                {
                    resultset.Add(standardProgramming);
                }

                return resultset;
            }

            // Binds every loaded configuration to the requesting register object, overwriting
            // whatever the deserialised value held.
            foreach (var item in configurationsByCashRegister)
            {
                item.BelongsToCashregister = pRegister;
            }

            // Orders newest first by CreationDate, e.g. configurations saved at 10:00 and 11:00
            // come out as 11:00 then 10:00.
            foreach (var config in configurationsByCashRegister.Select(entry => entry)
                                  .OrderByDescending(pJ => pJ.CreationDate)
                                  .ToList())
            {
                resultset.Add(config);
            }

            return resultset;
        }

        /// <summary>
        /// Holt die Konfigurationen vom *ndern Laufwerk. Ehemals DALNETEC 2
        /// </summary>
        /// <param name="pCashregister"></param>
        /// <param name="pMaxCount"></param>
        /// <returns></returns>
        public CashregisterConfigurationList GetCompatibleConfigurationsDALNETEC2(CashRegister pCashregister, int pMaxCount)
        {
            // Every early exit below returns this empty list, never null.
            CashregisterConfigurationList resultset = new CashregisterConfigurationList();

            // The register's driver does the actual reading of the legacy data, so without a
            // driver nothing can be imported.
            var wrapper = DriverFactory.Instance.GetDriver(pCashregister);

            if (wrapper == null)
            {
                return resultset;
            }

            string directory = AppConfigHelper.ReadDirectory(DirectoryType.OldDALNETECDirectory);

            if (string.IsNullOrEmpty(directory))
            {
                return resultset;
            }

            // The legacy data sits beside the configured old directory, so the lookup goes up to
            // its parent and then into DALNETEC\ECRData\Sampos.
            DirectoryInfo current = new DirectoryInfo(directory);
            DirectoryInfo dataDir = current.Parent;

            if (dataDir == null)
            {
                return resultset;
            }

            string dalnetec2Path = dataDir.FullName + @"\DALNETEC\ECRData\Sampos";

            if (!Directory.Exists(dalnetec2Path))
            {
                return resultset;
            }

            // Each subfolder of Sampos is one legacy register; only those holding a latestConfig
            // folder are read.
            string[] dalnetecDirList = Directory.GetDirectories(dalnetec2Path);

            foreach (var item in dalnetecDirList)
            {
                // A failure in one folder only skips that folder, and the remaining folders are
                // still tried.
                try
                {
                    string latestPath = item + @"\latestConfig";

                    if (!Directory.Exists(latestPath))
                    {
                        continue;
                    }
                    // Sets the driver's working directory to this folder's latestConfig before
                    // Read, once for each folder in turn.
                    wrapper.SetWorkingDirectory(latestPath, false);
                    CashregisterConfiguration dalnetec2Read = wrapper.Read(pCashregister);
                    DirectoryInfo dalnetecInfo = new DirectoryInfo(item);

                    if (dalnetec2Read != null)
                    {
                        // The name shows the origin, e.g. folder Shop1 gives "DALNETEC 2: Shop1",
                        // and the transfer direction is set to both incoming and outgoing.
                        dalnetec2Read.ConfigurationName = "DALNETEC 2: " + dalnetecInfo.Name;
                        dalnetec2Read.IncomingOutgoing = MiriRex.Enum.SoftwareSwitches.FileTransferDirection.IncomingAndOutgoing;
                        resultset.Add(dalnetec2Read);
                    }
                }
                catch (Exception)
                {
                }
            }

            return resultset;
        }

        private CashregisterConfiguration GetStandardProgrammingByRegister(CashRegister pRegister)
        {
            try
            {
                // Resolved next to the executing assembly, not the working directory; the same
                // ECR120 file is used whatever the register, which appears only in the warning.
                string pStandardFilename = Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                    @"Dao\Xml\CRConfiguration\Standard\ECR120_standard.xml");

                if (File.Exists(pStandardFilename))
                {
                    // Read through GetTemplateByFilename, so the standard file gets the same
                    // sanitising retry and tax-rate fill as saved files.
                    return this.GetTemplateByFilename(pStandardFilename);
                }

                Log.Warn("StandardProgramming not found for: " + pRegister);
            }
            catch (Exception e)
            {
                // Errors are logged and turned into null, so the caller returns an empty list
                // instead of failing.
                Log.Warn(e);
            }

            return null;
        }

        /// <summary>
        /// Ermittelt das Verzeichnis nach Kassentyp, Kassengruppe und Kasse
        /// </summary>
        /// <param name="pRegister"></param>
        /// <returns></returns>
        private static string PrepareDirectoryByCashregister(CashRegister pRegister)
        {

            string directory = DaoDirectoryHelper.GetCashregisterConfigurationPath(pRegister);

            if (string.IsNullOrEmpty(directory))
            {
                throw new Exception("could not determine directory for configuration");
            }

            return directory;
        }

        /// <summary>
        /// pTryFixXml limits repair to one attempt: the retry passes false, so a file that still
        /// fails to parse after sanitising yields null instead of another recursion.
        /// </summary>
        private CashregisterConfiguration GetTemplateByFilename(string pFilename, bool pTryFixXml = true)
        {
            if (string.IsNullOrEmpty(pFilename))
            {
                return null;
            }

            FileStream stream = null;
            CashregisterConfiguration config = null;
            try
            {
                // Opened read-only with shared read access, so other readers are not blocked.
                stream = new FileStream(pFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
                XmlSerializer serializer = new XmlSerializer(typeof(CashregisterConfiguration));

                try
                {
                    // XmlSerializer reports parse errors as InvalidOperationException, which is
                    // the only case the repair below handles.
                    config = (CashregisterConfiguration)serializer.Deserialize(stream);
                    FixMissingTaxrates(config);
                }
                catch (InvalidOperationException exc)
                {
                    Log.Warn(exc);

                    if (pTryFixXml)
                    {
                        Log.Info("Try fixing XML");
                        // The stream must be closed before FixChars rewrites the same file; the
                        // finally block closes it again, which has no further effect.
                        stream.Close();

                        this.FixChars(pFilename);


                        config = GetTemplateByFilename(pFilename, false);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any other exception, including I/O errors from the repair and errors from the
                // retry, is logged and rethrown to the caller.
                Log.Warn("XMLConfiguration could not be read. " + exc.Message);

                throw;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return config;
        }

        /// <summary>
        /// Beheben von Problemen mit fehlenden Steuersätze
        /// </summary>
        /// <param name="pConfig"></param>
        private static void FixMissingTaxrates(CashregisterConfiguration pConfig)
        {
            // Only an existing but empty TaxRates list is replaced by the "Standard" set; a null
            // anywhere along the path leaves the configuration unchanged.
            if (pConfig != null
                && pConfig.SystemConfiguration != null
                && pConfig.SystemConfiguration.TaxConfiguration != null
                && pConfig.SystemConfiguration.TaxConfiguration.TaxRates != null)
            {
                TaxConfiguration taxConfigurationDto = pConfig.SystemConfiguration.TaxConfiguration;
                if (taxConfigurationDto.TaxRates.Count == 0)
                {
                    taxConfigurationDto.TaxRates = StandardTaxrateRepo.Get("Standard");
                }
            }
        }

        /// <summary>
        /// Problembehebung bei Configs mit ungültigen Zeichen
        /// </summary>
        /// <param name="pFilename"></param>
        private void FixChars(string pFilename)
        {
            // Reads the whole file as text and writes the sanitised text back to the same path,
            // replacing its content.
            if (string.IsNullOrEmpty(pFilename))
            {
                throw new ArgumentNullException("pFilename");
            }

            string xml = File.ReadAllText(pFilename);

            xml = SanitizeXmlString(xml);

            FileHelper.WriteFile(pFilename, xml);
        }



        /// <summary>
        /// removes all characters not allowed in xml from the string
        /// </summary>
        /// <param name="pXmlContent">all content</param>
        /// <returns>all not allowed characters removed</returns>
        public string SanitizeXmlString(string pXmlContent)
        {
            if (pXmlContent == null)
            {
                throw new ArgumentNullException("pXmlContent");
            }

            // The capacity matches the input, since the result can only be shorter.
            StringBuilder sb = new StringBuilder(pXmlContent.Length);

            List<string> forbiddenChars = new List<string>();

            // Removes the escaped references &#x1; through &#x9;. Their literal characters are
            // removed by the filter below, but the escaped forms would still reach the parser.
            for (int i = 1; i < 10; i++)
            {
                string hex = @"&#x" + i.ToString() + ";";
                forbiddenChars.Add(hex);
            }

            foreach (var item in forbiddenChars)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }

                pXmlContent = pXmlContent.Replace(item, "");
            }

            foreach (char c in pXmlContent)
            {
                if (IsLegalXmlChar(c))
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Whether a given character is allowed by XML 1.0
        /// </summary>
        /// <param name="pChar"></param>
        /// <returns></returns>
        public bool IsLegalXmlChar(int pChar)
        {
            // Accepts only the listed ranges: 0x1F is rejected, 0x20 accepted, 0xFFFE rejected.
            return
            (
                 pChar == 0x9 /* == '\t' == 9   */          ||
                 pChar == 0xA /* == '\n' == 10  */          ||
                 pChar == 0xD /* == '\r' == 13  */          ||
                (pChar >= 0x20 && pChar <= 0xD7FF) ||
                (pChar >= 0xE000 && pChar <= 0xFFFD) ||
                (pChar >= 0x10000 && pChar <= 0x10FFFF)
            );
        }





        /// <summary>
        /// Lädt alle Konfigurationsdateien des übergebenen Verzeichnisses
        /// </summary>
        /// <param name="pPath"></param>
        /// <param name="pMaxCount"></param>
        /// <returns></returns>
        private List<CashregisterConfiguration> GetAllConfigurationOfDirectory(string pPath, int pMaxCount)
        {
            // A null or empty path throws, whereas a path that does not exist gives an empty list.
            if (string.IsNullOrEmpty(pPath))
            {
                throw new ArgumentNullException("pPath");
            }

            string directory = pPath;
            var list = new List<CashregisterConfiguration>();

            if (!Directory.Exists(directory))
            {
                return list;
            }

            // Tries every file regardless of extension; files that throw are logged and skipped,
            // files that deserialise to null are skipped silently, and the rest still load.
            foreach (var file in Directory.GetFiles(directory))
            {
                CashregisterConfiguration cfg;
                try
                {
                    cfg = this.GetTemplateByFilename(file);
                    if (cfg == null)
                    {
                        continue;
                    }
                }
                catch (Exception exc)
                {
                    Log.Error("Could not read configuration: " + file, exc);
                    continue;
                }

                cfg = FixPopUpList(cfg);

                // Records where each configuration was loaded from.
                cfg.FileSystempath = file;
                list.Add(cfg);
            }

            return list;
        }

        /// <summary>
        /// Repariert die ListNumber von Popups und Makros, da diese ohne Kasse nicht vergeben werden können
        /// </summary>
        /// <param name="pConfig"></param>
        /// <exception cref="ArgumentNullException"></exception>
        private static CashregisterConfiguration FixPopUpList(CashregisterConfiguration pConfig)
        {
            // Works in place on the given configuration and returns the same instance.
            if (pConfig == null)
            {
                throw new ArgumentNullException("pConfig");
            }

            #region IST-011867 Fehlende ListNummer Macros bei Konfigurationen, welche aus der DB gelesen werden

            if (pConfig.PopUpAndMacroListConfiguration != null)
            {
                if (pConfig.PopUpAndMacroListConfiguration.Macros != null)
                {
                    for (int i = 0; i < pConfig.PopUpAndMacroListConfiguration.Macros.Count; i++)
                    {
                        MacroDTO macroDto = pConfig.PopUpAndMacroListConfiguration.Macros[i];

                        // List numbers follow list position, starting at 1: the third macro gets
                        // ListNumber 3 whatever number was stored in the file.
                        macroDto.ListNumber = i + 1;

                        for (var j = 0; j < macroDto.Functions.Count; j++)
                        {
                            var function = macroDto.Functions[j];
                            // A function whose internal and external codes are both 0 is replaced
                            // by null rather than removed, so the positions of the other slots
                            // stay unchanged.
                            if (function != null && function.InternalFunctionCode == 0 && function.ExternalFunctionCode == 0)
                            {
                                macroDto.Functions[j] = null;
                            }
                        }
                    }
                }
            }

            #endregion

            #region IST-011867 Fehlende ListNumber bei PopUpFunctionLists, welche aus der DB gelesen werden

            if (pConfig.PopUpAndMacroListConfiguration != null)
            {
                if (pConfig.PopUpAndMacroListConfiguration.PopUpFunctionLists != null)
                {
                    for (int i = 0; i < pConfig.PopUpAndMacroListConfiguration.PopUpFunctionLists.Count; i++)
                    {
                        PopUpFunctionListDTO popUpFunctionListDto = pConfig.PopUpAndMacroListConfiguration.PopUpFunctionLists[i];

                        // The same position-based numbering is used as for macros.
                        popUpFunctionListDto.ListNumber = i + 1;

                        for (int j = 0; j < popUpFunctionListDto.Functions.Count; j++)
                        {
                            var function = popUpFunctionListDto.Functions[j];
                            if (function != null && function.InternalFunctionCode == 0 && function.ExternalFunctionCode == 0)
                            {
                                popUpFunctionListDto.Functions[j] = null;
                            }

                        }
                    }
                }
            }

            #endregion

            #region IST-011867 Fehlende ListNumber bei PopUpPluLists, welche aus der DB gelesen werden

            if (pConfig.PopUpAndMacroListConfiguration != null)
            {
                if (pConfig.PopUpAndMacroListConfiguration.PopUpPluLists != null)
                {
                    for (int i = 0; i < pConfig.PopUpAndMacroListConfiguration.PopUpPluLists.Count; i++)
                    {
                        PopUpPluListDTO popUpPluListDto = pConfig.PopUpAndMacroListConfiguration.PopUpPluLists[i];

                        popUpPluListDto.ListNumber = i + 1;

                        for (var j = 0; j < popUpPluListDto.Plus.Count; j++)
                        {
                            var plu = popUpPluListDto.Plus[j];

                            // A PLU entry with PluID 0 becomes null in place, keeping the number
                            // of slots in the list.
                            if (plu != null && plu.PluID == 0)
                            {
                                popUpPluListDto.Plus[j] = null;
                            }

                        }
                    }
                }
            }


            #endregion

            return pConfig;
        }

        #endregion
    }
}
