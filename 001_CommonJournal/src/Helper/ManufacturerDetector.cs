/*
 * Works out a cash-register manufacturer from a set of journal files. The detected journal format
 * is mapped to a manufacturer first. When that gives Unknown, a file named INITFILE.INI marks the
 * files as Sampos.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General.Enumerals;

namespace Common_Journal.Helper
{
    public static class ManufacturerDetector
    {
        /// <summary>
        /// Taxonomie maps to Unknown, so that format also falls through to the file-name check.
        /// </summary>
        private static readonly Dictionary<FiscalDataModel, Manufacturer> JournalModel2Manufacturer = new Dictionary<FiscalDataModel, Manufacturer>() {
                      {FiscalDataModel.EJALL, Manufacturer.Sam4s},
                      {FiscalDataModel.IXNOVIK, Manufacturer.Sampos},
                      {FiscalDataModel.IDEA, Manufacturer.Syvevel},
                      {FiscalDataModel.StandardJournal, Manufacturer.Syvevel},
                      { FiscalDataModel.Taxonomie, Manufacturer.Unknown}
        };

        public static Manufacturer FromFiles(List<FileInfo> pFiles)
        {
            Manufacturer result = MatchByFiscalModel(pFiles);

            if (result == Manufacturer.Unknown) {
                result = MatchByFileStructure(pFiles);
            }

            return result;
        }

        private static Manufacturer MatchByFileStructure(List<FileInfo> pFiles)
        {
            foreach (FileInfo fileInfo in pFiles) {
                // Exact, case-sensitive match on the file name alone, in any of the given folders.
                if (fileInfo.Name == ("INITFILE.INI")) {
                    return Manufacturer.Sampos;
                }
            }
            return Manufacturer.Unknown;
        }

        private static Manufacturer MatchByFiscalModel(List<FileInfo> pFiles)
        {
            // Detection failures, such as no files or unrecognised files, are swallowed and count
            // as Unknown, which leads to the file-name check.
            try {
                FiscalDataModel fiscalDataModel = JournalModelDetector.FromFiles(pFiles);
                if (JournalModel2Manufacturer.ContainsKey(fiscalDataModel)) {
                    return JournalModel2Manufacturer[fiscalDataModel];
                }
            } catch (Exception) {
            }
            return Manufacturer.Unknown;
        }
    }
}
