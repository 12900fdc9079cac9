/*
 * Builds the directory layout used by the data-access layer. Each register lives under the
 * configured cashregister root as root/manufacturer/serial, with Configuration, RawJournal,
 * Integrations and Export beneath it, while security data sits in a TSE folder under the
 * application root. Paths are joined with forward slashes by plain concatenation, so for root R,
 * manufacturer M and serial S the raw journal directory is R/M/S/RawJournal. Both roots are read
 * from configuration when the class is first used. The class also cuts absolute paths down to the
 * part after the install folder and allocates numbered integration directories on disk.
 */
using System;
using System.IO;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Dataloader.Integration;
using MiriRex.Helper;

namespace DALNETEC_DataAccessLayer.Helper
{
    public static class DaoDirectoryHelper
    {
        /// <summary>
        /// Read once during type initialization, so a later change to the configured directory does
        /// not reach these paths.
        /// </summary>
        private static readonly string CashregisterRootPath =
            AppConfigHelper.ReadDirectory(DirectoryType.CashRegisters);

        private static readonly string SecurityRootPath =
            AppConfigHelper.ReadDirectory(DirectoryType.AppRoot) + "/TSE";

        public static string GetCashregisterRootPath(Manufacturer pManufacturer, string pSerial)
        {
            // Null and empty serials are both rejected, so every register path built here ends in
            // a non-empty serial segment.
            if (string.IsNullOrEmpty(pSerial))
            {
                throw new ArgumentNullException("pSerial");
            }
            return GetManufacturerRootPath(pManufacturer) + "/" + pSerial;
        }

        public static string GetCashregisterRootPath(CashRegister pRegister)
        {
            if (pRegister == null)
            {
                throw new ArgumentNullException("pRegister");
            }
            // Both the model and its metadata are required because the serial comes from the model
            // and the manufacturer from the metadata.
            if (pRegister.CashregisterModel == null)
            {
                throw new ArgumentException();
            }
            if (pRegister.CashregisterModel.Metadata == null)
            {
                throw new ArgumentException();
            }

            var lManufacturer = pRegister.CashregisterModel.Metadata.Manufacturer;
            var lSerial = pRegister.CashregisterModel.Serial;
            return GetCashregisterRootPath(lManufacturer, lSerial);
        }

        public static string GetCashregisterConfigurationPath(CashRegister pRegister)
        {
            return GetCashregisterRootPath(pRegister) + "/" + "Configuration";
        }

        public static string MakePathsRelative(string pPath)
        {
            // Unlike MakePathRelative, which returns null or empty input as given, this wrapper
            // throws for it.
            if (string.IsNullOrEmpty(pPath))
            {
                throw new ArgumentNullException("pPath");
            }
            return MakePathRelative(pPath);
        }

        public static string GetManufacturerRootPath(Manufacturer pManufacturer)
        {
            return CashregisterRootPath + "/" + pManufacturer;
        }


        /// <summary>
        /// Keeps the part after the install-folder marker. For example, "C:\Apps\DALNETEC3\Data\x"
        /// becomes "\Data\x". A path without the marker comes back unchanged, apart from doubled
        /// backslashes being collapsed.
        /// </summary>
        public static string MakePathRelative(string pPath)
        {
            if (string.IsNullOrEmpty(pPath))
            {
                return pPath;
            }

            // Collapses each doubled backslash to a single one before the marker search.
            pPath = pPath.Replace("\\\\", "\\");

            var lSplitString = "DALNETEC3";

            // Checked first because "DALNETEC3_Alpha" contains "DALNETEC3". Splitting on the shorter
            // marker would leave "_Alpha" at the start of the result.
            if (pPath.Contains("DALNETEC3_Alpha"))
            {
                lSplitString = "DALNETEC3_Alpha";
            }
            try
            {
                var lSplitted = pPath.Split(new[] {lSplitString},StringSplitOptions.None);
                if (lSplitted.Length < 2)
                {
                    return pPath;
                }
                // Index 1 is the text after the first marker and before any second one, so
                // x\DALNETEC3\y\DALNETEC3\z yields \y\; forward slashes in that part become
                // backslashes, while the unchanged return above keeps them.
                return lSplitted[1].Replace("/", "\\");
            }
            catch (Exception)
            {
                // Fallback if splitting throws: removes the configured application root from the
                // path instead.
                var lDirProvider = AppConfigHelper.ReadDirectory(DirectoryType.AppRoot);
                return pPath.Replace(lDirProvider, "");
            }
        }

        public static string GetRawJournalDir(Manufacturer pManufacturer, string pSerial)
        {
            return GetCashregisterRootPath(pManufacturer, pSerial) + "/RawJournal";
        }

        public static string GetIntegrationDir(Manufacturer pManufacturer, string pSerial)
        {
            return GetCashregisterRootPath(pManufacturer, pSerial) + "/Integrations";
        }

        public static IntegrationDataPoint CreateNewIntegrationDataPoint(Manufacturer pManufacturer, string pSerial)
        {
            var lIdp = new IntegrationDataPoint();

            var lRootDir = GetIntegrationDir(pManufacturer, pSerial);

            if (string.IsNullOrEmpty(lRootDir))
            {
                throw new ArgumentNullException("pJournalRoot");
            }

            if (!Directory.Exists(lRootDir))
            {
                Directory.CreateDirectory(lRootDir);
            }

            // Numbering continues from the largest numeric subfolder: existing folders 1, 3 and
            // tmp give 3, so the new point is number 4 in .../Integrations/4. An empty directory
            // gives number 1.
            var lHighestNumber = GetHighestNumberFromDirectory(lRootDir);

            lIdp.Number = lHighestNumber + 1;
            lIdp.RootDir = lRootDir + "/" + lIdp.Number;
            Directory.CreateDirectory(lIdp.RootDir);
            return lIdp;
        }


        private static int GetHighestNumberFromDirectory(string pDirectory)
        {
            if (string.IsNullOrEmpty(pDirectory))
            {
                throw new ArgumentNullException("pDirectory");
            }

            if (!Directory.Exists(pDirectory))
            {
                throw new ArgumentException("Directory not exists");
            }

            // Starting at zero means the result is never negative and negatively numbered folders
            // never win.
            var lHighValue = 0;
            var lFolders = Directory.GetDirectories(pDirectory);
            foreach (var lDir in lFolders)
            {
                try
                {
                    // Folder names that do not parse as an int throw here and are skipped by the
                    // empty catch, so only numeric names count.
                    int lValue = int.Parse(new DirectoryInfo(lDir).Name);

                    if (lValue > lHighValue)
                    {
                        lHighValue = lValue;
                    }
                }
                catch
                {
                }
            }

            return lHighValue;
        }

        public static string GetSecurityRootDataDir()
        {
            return SecurityRootPath;
        }

        public static string GetSecurityDataDir(string pSerial)
        {
            return SecurityRootPath + "/" + pSerial;
        }

        public static string GetApplicationRootPath()
        {
            return AppConfigHelper.ReadDirectory(DirectoryType.AppRoot);
        }

        /// <summary>
        /// return .....2016/chr12345/Export/
        /// </summary>
        /// <param name="pRegister"></param>
        /// <returns></returns>
        public static string GetExportDirectoryByCashregister(CashRegister pRegister)
        {
            // Goes through the register overload, so it throws for a null register, model or
            // metadata and for an empty serial.
            return GetCashregisterRootPath(pRegister) + "/Export";
        }

        public static FileInfoList GetFilesFromDirectory(string subDir)
        {
            return DirectoryHelper.GetFilesFromDirectoryRecursive(subDir);
        }
    }
}
