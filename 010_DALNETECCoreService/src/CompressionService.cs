/*
 * Wraps the DotNetZip library to pack a folder into a single archive file and to unpack an archive
 * into a folder.
 */
using System;
using Ionic.Zip;
using DALNETEC_Core.Service.ServiceContract;

namespace DALNETEC_Core.Service {
  public class CompressionService: ICompressionService {
    public string CompressFolder(string pFolderName ,  string pOutPathname , string pPassword = "") {

      using (var zip = new ZipFile()) {
        // Zip64 extensions are written only when the archive exceeds the classic zip size or entry
        // limits.
        zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
        zip.AddDirectory(pFolderName);

        zip.Name = pOutPathname;
        zip.Save();

        return zip.Name;
      }
    }

    public void Uncompress(string pFilename, string pOutputFolder, string pPassword = "") {
      ExtractZipFile(pFilename, pOutputFolder, pPassword);
    }

    static void ExtractZipFile(string pArchiveFilenameIn, string pOutFolder, string pPassword = "") {
      // A non-empty password is refused before the archive is opened, while a null or empty one
      // extracts without a password.
      if (!string.IsNullOrEmpty(pPassword)) {
        throw new NotImplementedException("Extraction with passwort-protected archives not implemented");
      }
      using (ZipFile zip = new ZipFile(pArchiveFilenameIn)) {
        zip.ExtractAll(pOutFolder);
      }
    }
  }
}
