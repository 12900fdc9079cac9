using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General;

namespace Common_Journal.Helper
{
    public static class JournalModelDetector
    {
        /// <summary>
        /// The first file matching any known format decides the model; checks run in the order
        /// standard journal, IXNOVIK, EJ for each file.
        /// </summary>
        public static FiscalDataModel FromFiles(ICollection<FileInfo> pFiles)
        {
            if (pFiles == null) {
                throw new ArgumentNullException("pFiles");
            }
            if (pFiles.Count < 1) {
                throw new ArgumentException("no files");
            }
            foreach (FileInfo fileInfo in pFiles) {
                if (JournalFileDeterminationHelper.IsMDStandardJournalFile(fileInfo)) {
                    return FiscalDataModel.StandardJournal;
                }
                if (JournalFileDeterminationHelper.IsIXNOVIKFile(fileInfo, false)) {
                    return FiscalDataModel.IXNOVIK;
                }
                if (JournalFileDeterminationHelper.IsEJFile(fileInfo)) {
                    return FiscalDataModel.EJALL;
                }
            }
            // Also thrown when the collection is not empty but no file is recognised.
            throw new Exception("Unknown files");
        }
    }
}
