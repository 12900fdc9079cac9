/*
 * Wraps the Ionic.Zip library to pack a folder into a zip archive, optionally with a password, and
 * to unpack an archive into a folder. Unpacking works only for archives without a password.
 */
using Common_Journal.General;
using System;
using System.IO;

namespace Common_Journal.Helper
{
    public static class PackagingHelper
    {
        public static string CompressFolder(string pFolderName, string pOutPathname, string pPassword = "")
        {
            // An empty or null folder name throws ArgumentNullException, and a folder that does
            // not exist throws ArgumentException; pOutPathname is not checked.
            if (string.IsNullOrEmpty(pFolderName))
                throw new ArgumentNullException();

            if (System.IO.Directory.Exists(pFolderName) == false)
                throw new ArgumentException();

            using (Ionic.Zip.ZipFile objZipFile = new Ionic.Zip.ZipFile())
            {
                // Zip64 extensions are used only when sizes or entry counts need them. An empty
                // password leaves the archive unencrypted.
                objZipFile.UseZip64WhenSaving = Ionic.Zip.Zip64Option.AsNecessary;
                if (string.IsNullOrEmpty(pPassword) == false)
                    objZipFile.Password = pPassword;

                objZipFile.AddDirectory(pFolderName);

                objZipFile.Save(pOutPathname);

                return objZipFile.Name;
            }
        }

        public static void Uncompress(string pFilename, string pOutputFolder, string pPassword = "")
        {
            ExtractZipFile(pFilename, pOutputFolder, pPassword);
        }

        /// <summary>
        /// Extracts the archive into the given folder.
        /// </summary>
        /// <param name="pArchiveFilenameIn">Archive to be extracted</param>
        /// <param name="pOutFolder">target folder for extracting file contents</param>
        /// <param name="pPassword">password, if any</param>
        static void ExtractZipFile(string pArchiveFilenameIn, string pOutFolder, string pPassword = "")
        {
            // Any nonempty password throws NotImplementedException before the archive is opened,
            // so Uncompress works only with an empty password.
            if (string.IsNullOrEmpty(pPassword) == false)
                throw new NotImplementedException("Extraction with passwort-protected archives not implemented");

            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(pArchiveFilenameIn))
            {
                zip.ExtractAll(pOutFolder);
            }
        }
    }
}
