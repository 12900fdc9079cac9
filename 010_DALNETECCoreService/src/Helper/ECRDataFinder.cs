using System.IO;

namespace DALNETEC_Core.Service.Helper
{
    /// <summary>
    /// Tells whether a drive or folder holds a register's configuration files: the *.ECR files or the
    /// PRG_*.BIN files that the drivers read, in the folder itself or in its PRGMODE folder.
    /// </summary>
    public static class ECRDataFinder
    {
        public static bool FindFromDirectory(string pDirectory)
        {
            if (string.IsNullOrEmpty(pDirectory) || !Directory.Exists(pDirectory))
            {
                return false;
            }
            foreach (var dir in new[] { pDirectory, Path.Combine(pDirectory, "PRGMODE") })
            {
                if (Directory.Exists(dir) && (Directory.GetFiles(dir, "*.ECR").Length > 0 || Directory.GetFiles(dir, "PRG_*.BIN").Length > 0))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
