/*
 * Finds which Manufacturer a directory's files belong to: it gathers every file below pDir
 * recursively and lets ManufacturerDetector decide from that list.
 */
using System;
using System.Linq;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper;
using Helper_Versioning.DataTypes.Helper;

namespace Common_Journal.JournalModels.Helper
{
    public static class DirectoryToManufacturer
    {
        /// <summary>
        /// Detects a specific Manufacturer from a Directory with files
        /// </summary>
        public static Manufacturer GetManufacturerFromDirectory(String pDir)
        {
            var manufacturer = Manufacturer.Unknown;
            // Any exception from listing or detection is swallowed and reported as
            // Manufacturer.Unknown, so callers never see a failure.
            try
            {
                var files = DirectoryHelper.GetAllFilesRecursive(pDir);
                manufacturer = ManufacturerDetector.FromFiles(files);
            }
            catch (Exception)
            {
                return manufacturer;
            }
            return manufacturer;
        }
    }
}
