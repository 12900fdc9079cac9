/*
 * Exports a cash register's ECR data into the cleared temp directory, prunes folders when both
 * file formats were written, and zips the result into the caller's export directory. The
 * parameter's ExportDirectory is switched to the temp directory for the export and restored before
 * the method returns. The returned list holds only the archive.
 */
namespace DALNETEC_Core.Service.SpecificExporter
{
    using Common_Journal;
    using Common_Journal.General;
    using MiriRex.Enum;
    using MiriRex.Helper;
    using System;
    using System.IO;

    public class ECRPackage : IExporter
    {
        public FileInfoList Export(MiriRex.DTO.Export.ExportParamterDTO pParameter)
        {
            if (pParameter == null)
                throw new ArgumentNullException(nameof(pParameter));

            if (pParameter.CashRegisterToExport == null)
                throw new ArgumentException("no cashregister to export");

            if (pParameter.CashRegisterToExport.CashregisterModel == null)
                throw new ArgumentException("CashregisterModel not specified");

            var serial = pParameter.CashRegisterToExport.CashregisterModel.Serial;
            if (string.IsNullOrEmpty(serial))
            {
                throw new ArgumentException("Serial not defined");
            }

            // Everything already in the temp directory is deleted before the export.
            ClearOrCreateDirectory(AppConfigHelper.ReadDirectory(DirectoryType.Temp));

            var exporter = new ECRData();


            var exportPathVoltilaMemry = pParameter.ExportDirectory;
                pParameter.ExportDirectory = AppConfigHelper.ReadDirectory(DirectoryType.Temp);

            exporter.Export(pParameter);

            // Only with ExportFileFormat.Both are second-level folders removed before zipping.
            if (pParameter.ExportFileFormat == MiriRex.Enum.SoftwareSwitches.ExportFileFormat.Both)
            {
                    DeleteNotUsedDirectorys(pParameter);
            }


            // Ticks of the current time keep the archive names of repeated exports of the same
            // register apart, as in ecrData_<serial>_<name>_<ticks>.zip. The archive goes to the
            // original export directory, not to the temp directory.
            var ticks = DateTime.Now.Ticks.ToString();
            var lZipPath = $"{exportPathVoltilaMemry}/ecrData_{serial}_{pParameter.CashRegisterToExport.CashregisterBaseInformation.Name}_{ticks}.zip";

            ServiceFactory.Instance.CompressionService.CompressFolder(pParameter.ExportDirectory, lZipPath, "");

            pParameter.ExportDirectory = exportPathVoltilaMemry;
            var r = new FileInfoList {new FileInfo(lZipPath)};
            return r;
        }

        /// <summary>
        /// Looks two levels below the export directory and deletes every folder whose path below
        /// the export directory contains export, journals or integrations; the match is
        /// case-sensitive. The export directory is rewritten with backslashes before it is stripped
        /// from each folder path.
        /// </summary>
        private static void DeleteNotUsedDirectorys(MiriRex.DTO.Export.ExportParamterDTO pParameter)
        {
            foreach (var lDirectory in Directory.GetDirectories(pParameter.ExportDirectory))
            {
                foreach (var folder in Directory.GetDirectories(lDirectory))
                {
                    var path = pParameter.ExportDirectory;
                    path = path.Replace("/", "\\");
                    var subPath = folder.Replace(path, "");
                    if (subPath.Contains("export") || subPath.Contains("journals") || subPath.Contains("integrations"))
                    {
                        Directory.Delete(folder, true);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes pTempDir recursively if present and recreates it empty.
        /// </summary>
        private void ClearOrCreateDirectory(string pTempDir)
        {
            if (Directory.Exists(pTempDir))
            {
                Directory.Delete(pTempDir, true);
            }
            Directory.CreateDirectory(pTempDir);
        }
    }
}
