/*
 * Maps a cash register's model to the list of external helper tools offered for it, building each
 * tool description anew on every call. GetByModel switches on the model name and hands off to one
 * builder per model. The builders share CreateVirtualSerialDriver and
 * CreateGeneralFirmwareUpdateToolSampos, and every executable path they set is built from the
 * process's current directory at call time.
 */
using System;
using System.IO;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Cashregister.ExternalTools;
using Common_Journal.General.Enumerals;


namespace DALNETEC_DataAccessLayer.Dao.MemoryBased
{
    public static class ExternalTools
    {
        /// <summary>
        /// Returns null for a null model, for models without tools and for any failure; because
        /// every builder adds at least one tool, callers never get an empty list and must treat
        /// null as "no tools".
        /// </summary>
        public static ExternalToolListDTO GetByModel(CashregisterModel pModel)
        {
            if (pModel == null)
            {
                return null;
            }

            try
            {
                ExternalToolListDTO result = null;
                // ECR1880 gets three tools (Sampos updater, VCom driver, firmware update tool),
                // while ER900, ECR1280 and ECR1810 get only the VCom driver; PC120, NR5x and NR501
                // return result while it is still null.
                switch (pModel.ModelName)
                {
                    case ECRModel.Unknown:
                        return null;
                    case ECRModel.ECR1800:
                        return null;
                    case ECRModel.ECR1880:
                        result = GetECR1880();
                        break;
                    case ECRModel.ECR1280:
                        result = GetECR1280();
                        break;
                    case ECRModel.ECR1810:
                        result = GetECR1810();
                        break;
                    case ECRModel.ER900:
                        result = GetER900();
                        break;
                    case ECRModel.PC120:
                    case ECRModel.NR5x:
                    case ECRModel.NR501:
                        return result;
                    // An enum value not listed above throws here, and the catch below turns that
                    // into null, as it does for any exception from a builder.
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static ExternalToolListDTO GetER900()
        {
            ExternalToolListDTO tools = new ExternalToolListDTO();
            // Each call creates new DTOs, so the lists returned for different models never share
            // tool instances.
            tools.Add(CreateVirtualSerialDriver());
            return tools;
        }

        /// <summary>
        /// Hole die Externen Tools der 1880
        /// </summary>
        /// <returns></returns>
        private static ExternalToolListDTO GetECR1880()
        {
            ExternalToolListDTO tools = new ExternalToolListDTO();

            ExternalToolDTO sam4sFwUpdaterTool = CreateGeneralFirmwareUpdateToolSampos();
            ExternalToolDTO vComDriverTool = CreateVirtualSerialDriver();

            tools.Add(sam4sFwUpdaterTool);
            tools.Add(vComDriverTool);


            // The directory is read at call time, so the tool path follows whatever working
            // directory the process has when GetByModel runs.
            string currentDir = Directory.GetCurrentDirectory();

            ExternalToolDTO fwUpdateTool = new ExternalToolDTO()
            {
                Description = "Macht ein Firmware-Update auf die aktuelle Version mit Datenübernahme ab FW 1.56",
                Name = "Firmware-Update-Tool",
                Executeable = new FileInfo(currentDir + @"/Helper_ECRFWUpdater.exe"),
                Icon = "pack://application:,,,/Image/FWUpdaterIcon.png"
            };

            tools.Add(fwUpdateTool);

            return tools;
        }

        /// <summary>
        /// Hole den virtuellen Com - Treiber
        /// </summary>
        /// <returns></returns>
        private static ExternalToolDTO CreateVirtualSerialDriver()
        {
            string currentDir = Directory.GetCurrentDirectory();

            return new ExternalToolDTO()
            {
                Description = "Virtueller Com-Port-Treiber für das Ansteuern der Kasse per USB-Kabel",
                Name = "VCom",
                Executeable = new FileInfo(currentDir + @"/3rdParty/USBDriver/VCP/CDM21226_Setup.exe"),
            };
        }

        /// <summary>
        /// Holt das Firmware-Update der externen Tools
        /// </summary>
        /// <returns></returns>
        private static ExternalToolDTO CreateGeneralFirmwareUpdateToolSampos()
        {
            string currentDir = Directory.GetCurrentDirectory();

            // Of all the tools built here, only this one carries a UserManualPath, and it is given
            // as a relative path.
            return new ExternalToolDTO()
            {
                Executeable = new FileInfo(currentDir + @"\Executeables\1880\M32CPUseriesECR_Loader.exe"),
                Name = "Sampos Firmware-Updater",
                Description =
                    "Generelles Tool, um die Firmware einer Sampos-Maschine zu flashen. Achtung: Nach dem Flashen ist die Programmierung der Kasse auf der Standard-Programmierung",
                Icon = "pack://application:,,,/Image/LoaderIcon.png",
                UserManualPath = "Manuals/FlashToolManual.pdf"
            };
        }

        private static ExternalToolListDTO GetECR1810()
        {
            ExternalToolListDTO tools = new ExternalToolListDTO();
            tools.Add(CreateVirtualSerialDriver());
            return tools;
        }

        private static ExternalToolListDTO GetECR1280()
        {
            ExternalToolListDTO tools = new ExternalToolListDTO();
            tools.Add(CreateVirtualSerialDriver());
            return tools;
        }
    }

}
