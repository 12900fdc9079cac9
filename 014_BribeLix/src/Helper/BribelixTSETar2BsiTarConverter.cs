using System.IO;

namespace BribeLix.Helper
{
    /// <summary>
    /// Appends one storage file of the TSE drive (TSE_TAR.00n) to the export tar.
    /// </summary>
    public static class BribelixTSETar2BsiTarConverter
    {
        /// <summary>
        /// A missing or empty storage file adds nothing. Returns a fresh FileInfo of the output.
        /// </summary>
        public static FileInfo Convert(FileInfo pStorageFile, FileInfo pOutputFile)
        {
            pStorageFile.Refresh();
            if (pStorageFile.Exists && pStorageFile.Length > 0)
            {
                using (var input = new FileStream(pStorageFile.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var output = new FileStream(pOutputFile.FullName, FileMode.Append))
                {
                    input.CopyTo(output);
                }
            }
            return new FileInfo(pOutputFile.FullName);
        }
    }
}
