/*
 * Classifies journal files into FiscalDataModel values by asking JournalFileDeterminationHelper a
 * fixed sequence of questions per file. FromFiles runs FromFile over a non-empty collection and
 * drops Unknown results. It keeps one entry per model except EJALL, which is added once for every
 * matching file, so the number of EJALL entries follows the number of such files.
 */
using System;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General;
using Helper_Versioning.DataTypes.Helper;
using System.Collections.Generic;
using System.IO;

namespace Common_Journal.Helper.Determination
{
    public static class JournalModelDetector
    {
        public static List<FiscalDataModel> FromFiles(ICollection<FileInfo> pFiles)
        {
            if (pFiles == null)
                throw new ArgumentNullException(nameof(pFiles));

            // Null throws ArgumentNullException and an empty collection throws ArgumentException,
            // so callers must pass at least one file.
            if (pFiles.Count < 1)
                throw new ArgumentException("no files");

            List<FiscalDataModel> lRes = new List<FiscalDataModel>();
            foreach (FileInfo lFile in pFiles)
            {
                FiscalDataModel lModel = FromFile(lFile);
                if (lModel == FiscalDataModel.Unknown)
                    continue;

                if (lModel == FiscalDataModel.EJALL)
                    lRes.Add(lModel);
                else if (!lRes.Contains(lModel))
                    lRes.Add(lModel);
            }

            return lRes;
        }


        public static FiscalDataModel FromFile(FileInfo pFileInfo)
        {
            // A null file gives Unknown rather than throwing.
            if (pFileInfo == null)
                return FiscalDataModel.Unknown;

            // The checks run in this order and the first match wins, so a file that several
            // helpers accept gets the earliest model; reordering the checks changes the results.
            if (JournalFileDeterminationHelper.IsMDStandardJournalFile(pFileInfo))
                return FiscalDataModel.StandardJournal;

            if (JournalFileDeterminationHelper.IsIXNOVIKFile(pFileInfo, false, false))
                return FiscalDataModel.IXNOVIK;

            if (JournalFileDeterminationHelper.IsEJFile(pFileInfo, false))
                return FiscalDataModel.EJALL;

            if (JournalFileDeterminationHelper.IsDSFinVK(pFileInfo))
                return FiscalDataModel.DSFinVK;

            // BSI Security Environment TAR
            if (JournalFileDeterminationHelper.IsBsiTarFile(pFileInfo))
                return FiscalDataModel.BSITar;

            // Swissbit TSE security
            if (JournalFileDeterminationHelper.IsSwissbitTSEFile(pFileInfo))
                return FiscalDataModel.SwissbitTSE;


            return FiscalDataModel.Unknown;
        }

        private static FiscalDataModel DetectExternalSecurityFromDir(DirectoryInfo pFileInfoDirectory)
        {
            if (pFileInfoDirectory != null)
            {
                foreach (FileInfo lInfo in pFileInfoDirectory.GetFiles())
                {
                    // BSI Security Environment TAR
                    if (JournalFileDeterminationHelper.IsBsiTarFile(lInfo))
                        return FiscalDataModel.BSITar;
                }
            }
            return FiscalDataModel.Unknown;
        }
    }
}
