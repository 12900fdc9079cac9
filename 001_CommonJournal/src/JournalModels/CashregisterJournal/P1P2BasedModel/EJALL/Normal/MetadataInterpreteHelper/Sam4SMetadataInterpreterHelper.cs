/*
 * Recognises small metadata text files by name and reads them: version and serial files are
 * spotted by substring, and version, serial and model are read straight from disk, with a missing
 * file giving null or ECRModel.Unknown.
 */
using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes;
using System;
using System.Linq;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.MetadataInterpreteHelper
{
    public static class Sam4SMetadataInterpreterHelper
    {
        public static bool IsMetadataFile(string pFilename)
        {
            return IsVersionFile(pFilename) || IsSerialFile(pFilename);
        }
        public static bool IsVersionFile(string pFileName)
        {
            // Case-sensitive substring test on the whole path, so any name containing VERSION.txt
            // matches; a null name throws.
            return pFileName.Contains("VERSION.txt");
        }

        public static bool IsSerialFile(string pFileName)
        {
            return pFileName.Contains("SERIAL.txt");
        }

        public static SoftwareVersionNumber ParseVersion(string pFilename)
        {
            if (System.IO.File.Exists(pFilename))
            {
                var versionString = System.IO.File.ReadAllText(pFilename);
                // Every "GER" occurrence is removed and surrounding whitespace trimmed before
                // SoftwareVersionNumber parses the rest.
                versionString = versionString.Replace("GER", "");
                versionString = versionString.Trim();
                return new SoftwareVersionNumber(versionString);
            }
            return null;
        }

        public static string ParseSerial(string pFilename)
        {
            if (System.IO.File.Exists(pFilename))
            {
                // Returned as read, without trimming, so a trailing line break stays in the
                // serial.
                return System.IO.File.ReadAllText(pFilename);
            }
            return null;
        }

        public static ECRModel ParseModel(string pFilename)
        {
            ECRModel model = ECRModel.Unknown;
            if (System.IO.File.Exists(pFilename))
            {
                var modelString = System.IO.File.ReadAllText(pFilename);
                modelString = modelString.Replace("-", "");

                // Hyphens are dropped, so "AB-12" would become "AB12"; text naming no ECRModel
                // member makes Enum.Parse throw, which is not caught here.
                model = (ECRModel)System.Enum.Parse(typeof(ECRModel), modelString);
            }

            return model;

        }
    }
}
