/*
 * Serves a fixed, in-memory catalogue of external programming tools for cash register models and
 * answers queries over it. Init builds two tool entries. Each entry has an executable path under
 * BasePath, the models it supports and a data root folder whose subfolder names are scanned as
 * found machine names. GetAll and GetByModel read the inherited Items collection. GetAll can limit
 * the result to tools whose scan found at least one machine name, and GetByModel picks the first
 * tool that lists a given model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiriRex.DTO.Cashregister.ExternalTools;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;
using Common_Journal.General.Enumerals;

namespace DALNETEC_DataAccessLayer.Dao.MemoryBased
{
    /// <summary>
    /// Holds no state of its own besides the constant BasePath; the tool entries are created in
    /// Init and the queries read the inherited Items.
    /// </summary>
    public class ExternalProgrammingToolsDao : AMemoryBasedDao<ExternalProgrammingToolDTO>, IExternalProgrammingToolsDao
    {
        /* Basis Pfad für die Programmier-Tools.
         * In dem Ordner befinden sich diverse Ordner für die versch. Programmiertools 
         */
        private const string BasePath = @"3rdParty\ExtProgtammingTools\";

        /// <summary>
        /// Holt alle Programmier-Tools
        /// </summary>
        /// <param name="pWithDataOnly"> Flag, ob nur die Programmier-Tools zurückgegeben werden sollen, welche im Datenverzeichnis auch Programmierdaten gefunden haben. </param>
        /// <returns></returns>
        public ExternalProgrammingToolListDTO GetAll(bool pWithDataOnly = false)
        {
            // Without the flag every item is returned, including tools whose data folder is
            // missing or empty.
            if (!pWithDataOnly)
            {
                return GetItemsAsList();
            }

            // With the flag a tool counts only if its scan produced at least one name, so a null
            // or empty FoundMachineNames excludes it; a null Items yields an empty list, not null.
            ExternalProgrammingToolListDTO returnList = new ExternalProgrammingToolListDTO();

            if (this.Items != null)
            {
                foreach (var item in this.Items)
                {
                    if (item.FoundMachineNames != null && item.FoundMachineNames.Count > 0)
                    {
                        returnList.Add(item);
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Holt die Items als Liste
        /// </summary>
        /// <returns></returns>
        private ExternalProgrammingToolListDTO GetItemsAsList()
        {

            // Builds a fresh list object from Items; a null Items gives an empty list rather than
            // null.
            ExternalProgrammingToolListDTO returnList = new ExternalProgrammingToolListDTO();

            if (this.Items != null)
            {
                foreach (var item in this.Items)
                {
                    returnList.Add(item);
                }
            }

            return returnList;
        }
        
        /// <summary>
        /// Scan for directory names
        /// </summary>
        /// <param name="pDataRootPath"></param>
        /// <returns></returns>
        private static List<string> ScanDirectoryNames(string pDataRootPath)
        {
            var scanDirs = new List<string>();

            // A null, empty or nonexistent root returns an empty list rather than throwing, so a
            // tool without a data folder simply reports no machines.
            if (string.IsNullOrEmpty(pDataRootPath))
            {
                return scanDirs;
            }

            if (!Directory.Exists(pDataRootPath))
            {
                return scanDirs;
            }

            // Only immediate subdirectories are listed, and each contributes just its last path
            // segment, e.g. C:\NRSeries\NR500\Shop1 gives "Shop1".
            var dirs = Directory.GetDirectories(pDataRootPath);

            foreach (var entry in dirs)
            {
                if (string.IsNullOrEmpty(entry))
                {
                    continue;
                }
                DirectoryInfo info = new DirectoryInfo(entry);
                scanDirs.Add(info.Name);
            }

            return scanDirs;
        }

        /// <summary>
        /// Holt ein DTO eines Programmier-Tools, welches für das übergebene Modell unterstützt wird.
        /// </summary>
        /// <param name="pECRModel"></param>
        /// <returns></returns>
        public ExternalProgrammingToolDTO GetByModel(ECRModel pECRModel)
        {
            // Returns the first tool, in Items order, whose SupportedMachines contains the model;
            // null when Items is null or no tool supports it.
            if (this.Items != null)
            {
                foreach (var item in this.Items)
                {
                    if (item.SupportedMachines != null && item.SupportedMachines.Contains(pECRModel))
                    {
                        return item;
                    }
                }
            }
            return null;
        }




        #region overrides

        /// <summary>
        /// Initialisiert alle verfgübaren Programmierprogramme
        /// </summary>
        /// <returns></returns>
        protected override List<ExternalProgrammingToolDTO> Init()
        {
            // Machine names are scanned once here, so folders added later are not reflected in
            // these DTOs until Init runs again.
            List<ExternalProgrammingToolDTO> programmingTools = new List<ExternalProgrammingToolDTO>();

            ExternalProgrammingToolDTO provNRSeries = new ExternalProgrammingToolDTO
                                                    {
                                                        Name = "Nr-Series PC-Tool",
                                                        Description = "Programmier-Software für alle NR-Maschinen",
                                                        Executeable = new FileInfo(BasePath + @"NRSeries\NRSeries.exe"),
                                                        SupportedMachines =
                                                            new List<ECRModel>
                                                            {
                                                                ECRModel.NR5x,
                                                                ECRModel.NR501
                                                            },
                                                        Icon = "pack://application:,,,/Image/ECRImages/Sam4s/SAM4S.png",
                                                        DataRootPath = @"C:\NRSeries"

                                                    };
            // The NR tool scans the NR500 subfolder of its data root, i.e. C:\NRSeries\NR500, not
            // the root itself.
            provNRSeries.FoundMachineNames = ScanDirectoryNames(provNRSeries.DataRootPath + @"\NR500");


            ExternalProgrammingToolDTO prov900 = new ExternalProgrammingToolDTO
                                                 {
                                                     Name = "ER-900 PC Tool",
                                                     Description = "Programmier-Software für die ER 900",
                                                     Executeable = new FileInfo(BasePath + @"900PC\900PC.exe"),
                                                     DataRootPath = @"c:\ER-900PC",
                                                     SupportedMachines = new List<ECRModel>
                                                                         {
                                                                             ECRModel.ER900
                                                                         },
                                                     Icon = "pack://application:,,,/Image/ECRImages/Sam4s/SAM4S.png"
                                                 };
            // The ER-900 tool scans its data root directly, so each folder under c:\ER-900PC
            // counts as one machine name.
            prov900.FoundMachineNames = ScanDirectoryNames(prov900.DataRootPath);

            programmingTools.Add(provNRSeries);
            programmingTools.Add(prov900);

            return programmingTools;
        }

        #endregion

    }

}
