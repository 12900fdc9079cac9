/*
 * Holds one tar entry's header, its raw content and optional log metadata parsed from its name,
 * and writes the content to disk under an export directory. The extension checks are substring
 * tests on the header name. The transaction and signature-counter checks read the metadata, and an
 * entry without it answers false.
 */
using System.IO;
using CytaNex.Helper.ByteList;
using ICSharpCode.SharpZipLib.Tar;

namespace CytaNex.Helper.TarContainer
{
    public class TarContainerFile
    {
        public TarHeader Header { get; set; }
        public ByteList.ByteList Content { get; set; }
        public LogMessages.Meta.LogMessageMD Metadata { get; set; }

        /// <summary>
        /// pExportDir is joined to Header.Name by plain concatenation, so it must end in a
        /// separator; WriteSingleFiles passes one. Returns null without writing when there is no
        /// name, when the path resolves outside the directory, or when it has no parent.
        /// </summary>
        public FileInfo Write(string pExportDir)
        {
            if (Header == null || string.IsNullOrEmpty(Header.Name))
            {
                return null;
            }

            var lFilename = pExportDir + Header.Name;
            if (!IsInsideDirectory(pExportDir, lFilename))
            {
                return null;
            }

            var lOutputFile = new FileInfo(lFilename);
            if (lOutputFile.Directory == null)
            {
                return null;
            }

            if (!lOutputFile.Directory.Exists)
            {
                System.IO.Directory.CreateDirectory(lOutputFile.Directory.FullName);
            }

            //
            // spec does not support nicely padded files
            // but we found this in .log messages
            //
            var headerSize = Header.Size;
            // For names containing .log, the byte count is the third content byte plus 3 instead
            // of the header size, so Content[2] = 0x20 keeps 35 bytes. A size of 0 writes the
            // whole content.
            if (Header.Name.Contains(".log"))
            {
                headerSize = Content[2] + 3;
            }

            var lBytes = new ByteList.ByteList(Content);
            if (headerSize > 0)
            {
                lBytes = Content.GetBytesByOffset(0, headerSize);
            }

            File.WriteAllBytes(lFilename, lBytes.ToArray());
            return new FileInfo(lFilename);
        }

        private static bool IsInsideDirectory(string pBaseDir, string pFilename)
        {
            var lBaseFull = Path.GetFullPath(string.IsNullOrEmpty(pBaseDir) ? "." : pBaseDir);
            // A trailing separator is forced so that a sibling folder such as out2 does not pass
            // as inside out. The comparison ignores case.
            if (!lBaseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                !lBaseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                lBaseFull += Path.DirectorySeparatorChar;
            }

            var lTargetFull = Path.GetFullPath(pFilename);
            return lTargetFull.StartsWith(lBaseFull, System.StringComparison.OrdinalIgnoreCase);
        }

        public bool IsLogMessage()
        {
            return CheckExtension(".log");
        }

        /// <summary>
        /// This is a substring match, not a suffix test. A name such as x.log-aud contains .log, so
        /// it satisfies both IsLogMessage and IsAuditLog.
        /// </summary>
        private bool CheckExtension(string pExtension)
        {
            if (string.IsNullOrEmpty(pExtension))
            {
                return false;
            }

            if (Header == null)
            {
                return false;
            }

            var lHeaderName = Header.Name;
            if (!string.IsNullOrEmpty(lHeaderName) && lHeaderName.Contains(pExtension))
            {
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            if (Header != null && !string.IsNullOrEmpty(Header.Name))
            {
                return Header.Name; 
            }

            return "";
        }

        public bool IsCertificateFile()
        {
            return CheckExtension(".pem");
        }

        public bool IsAuditLog()
        {
            return CheckExtension("log-aud");
        }

        public bool IsTransactionID(
            int pTransactionID)
        {
            if (Metadata == null)
            {
                return false;
            }

            return Metadata.TransactionID == pTransactionID;
        }

        public bool IsSignatureCounter(
            long pSigCounter)
        {
            if (Metadata == null)
            {
                return false;
            }

            return Metadata.SigCounter == pSigCounter;
        }
    }
}
