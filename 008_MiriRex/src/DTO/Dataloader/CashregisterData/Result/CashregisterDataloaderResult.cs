/*
 * A loader result for one cash register that can copy its journal files into a directory,
 * optionally into a subfolder named after the producer serial. It can also tag every file name
 * with the producer's software version.
 */
using System;
using System.IO;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using MiriRex.DTO.Dataloader.General;

namespace MiriRex.DTO.Dataloader.CashregisterData.Result
{
    [Serializable]
    public class CashregisterDataloaderResult : ADataloaderResult
    {
        /// <summary>
        /// With no files, nothing is copied and no error is raised; the serial check runs only once
        /// there are files. Example: target "out" with serial "1234" copies into "out/1234/", with
        /// a trailing separator.
        /// </summary>
        public void CopyTo(string pTargetDir, bool pAddSerialToRootDir)
        {
            if (LoadedFiles == null)
                return;

            if (LoadedFiles == null || LoadedFiles.Count < 1)
                return;

            if (pAddSerialToRootDir)
            {
                if (DataProducer == null || String.IsNullOrEmpty(DataProducer.Serial))
                {
                    throw new Exception("dataproducer has to be known to perform this action");
                }
            }

            string wTargetDir = pTargetDir;
            if (pAddSerialToRootDir)
            {
                string wSerial = DataProducer.Serial;
                wTargetDir = Path.Combine(wTargetDir, wSerial) + Path.DirectorySeparatorChar;
            }
            LoadedFiles.CopyTo(wTargetDir);
        }

        /// <summary>
        /// Needs both DataProducer and LoadedFiles to be set; the SoftwareVersion value is used as
        /// the suffix as it stands.
        /// </summary>
        public void AddFirmwareSuffixToFiles()
        {
            var wSWVersion = DataProducer.SoftwareVersion;
            LoadedFiles.AddSuffixToEachFilename(wSWVersion);
        }
    }
}
