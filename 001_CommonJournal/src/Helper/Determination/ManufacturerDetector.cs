/*
 * Derives manufacturers from files: JournalModelDetector first detects journal models, and
 * DatamodelFactory then supplies each model's metadata, whose Author is collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes.Helper;

namespace Common_Journal.Helper.Determination
{

    /// <summary>
    /// DUPLICATE
    /// Should ONLY be used for convenience!
    /// </summary>
    public static class ManufacturerDetector
    {
        public static List<Manufacturer> FromFiles(List<FileInfo> pFiles)
        {
            List<Manufacturer> lRes = new List<Manufacturer>();
            // Any exception ends the work and returns the authors collected so far, possibly none.
            // This includes the ones JournalModelDetector throws for a null or empty list.
            try
            {
                List<FiscalDataModel> lModels = JournalModelDetector.FromFiles(pFiles);
                if (lModels != null)
                {
                    foreach (FiscalDataModel lModel in lModels)
                    {
                        // due to possibility of composite db ; SecureFlash : Manufacturer is not a valid param!
                        var lMeta = Common_Journal.JournalModels.DatamodelFactory.GetMetadataByType(lModel, "");
                        if (lMeta != null)
                        {
                            // Authors are not deduplicated, so repeated EJALL entries or models
                            // that share an author give repeated values.
                            lRes.Add(lMeta.Author);
                        }
                    }
                }
                return lRes;
            }
            catch (Exception)
            {
                return lRes;
            }
        }
        public static List<Manufacturer> FromDirectory(string pDir)
        {
            return FromFiles(DirectoryHelper.GetAllFilesRecursive(pDir));
        }
    }
}
