/*
 * Collects the entries read from a tar archive and answers queries over them. Entries can be
 * looked up by exact name, by extension (the text after the last dot) and by log metadata. The
 * class also turns .log entries into log messages, info.csv into device parameters, and .pem
 * entries into X.509 certificates. Most queries skip entries that are null or lack a header
 * instead of failing. WriteSingleFiles exports every entry below a TarContent subfolder, and the
 * Max methods scan for the latest date, signature counter and transaction ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CytaNex.Certificate;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;
using CytaNex.Commands.BaseCommands.Initiliaze;
using Helper_Versioning.DataTypes;

namespace CytaNex.Helper.TarContainer
{
    public class TarContainerFileList : List<TarContainerFile>
    {
        /// <summary>
        /// Copies references to the other list's entries and leaves out nulls, so both lists share
        /// the same entry objects.
        /// </summary>
        public TarContainerFileList(TarContainerFileList pOther)
        {
            if (pOther != null)
            {
                foreach (var lTarContainerFile in pOther)
                {
                    if (lTarContainerFile != null)
                    {
                        Add(lTarContainerFile);
                    }
                }
            }
        }

        public TarContainerFileList()
        {
        }

        /// <summary>
        /// Returns the first entry whose metadata has this signature counter, or null. Entries
        /// without metadata never match.
        /// </summary>
        public TarContainerFile GetFileBySignatureCounter(
            long pSigCounter)
        {
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile != null)
                {
                    if (lTarContainerFile.Header == null)
                    {
                        continue;
                    }

                    if (lTarContainerFile.IsSignatureCounter(pSigCounter))
                    {
                        return lTarContainerFile;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects every entry whose metadata has this transaction ID, in list order; an empty
        /// result means none matched.
        /// </summary>
        public TarContainerFileList GetFilesByTransactionID(
            int pTransactionID)
        {
            var lResult = new TarContainerFileList();
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile != null)
                {
                    if (lTarContainerFile.Header == null)
                    {
                        continue;
                    }

                    if (lTarContainerFile.IsTransactionID(pTransactionID))
                    {
                        lResult.Add(lTarContainerFile);
                    }
                }
            }

            return lResult;
        }

        public InitializeParameter GetTSEInfo()
        {
            return GetInfoFile();
        }

        /// <summary>
        /// Compares the text after the last dot, ignoring case under the current culture. x.LOG
        /// matches log but x.log-aud does not, and a name with no dot is compared whole. An empty
        /// pExt gives an empty list.
        /// </summary>
        public TarContainerFileList GetFilesByFileExtension(
            string pExt)
        {
            var lResult = new TarContainerFileList();
            if (string.IsNullOrEmpty(pExt))
            {
                return lResult;
            }

            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile == null || lTarContainerFile.Header == null ||
                    string.IsNullOrEmpty(lTarContainerFile.Header.Name))
                {
                    continue;
                }

                var lSplittedFileExt = lTarContainerFile.Header.Name.Split('.');
                if (string.Equals(lSplittedFileExt[lSplittedFileExt.Length - 1], pExt,
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    lResult.Add(lTarContainerFile);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Uses the same test as GetFilesByFileExtension but returns the first match or null.
        /// </summary>
        public TarContainerFile GetFileByFileExtension(
            string pExt)
        {
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile == null || lTarContainerFile.Header == null ||
                    string.IsNullOrEmpty(lTarContainerFile.Header.Name))
                {
                    continue;
                }

                var lSplittedFileExt = lTarContainerFile.Header.Name.Split('.');
                if (string.Equals(lSplittedFileExt[lSplittedFileExt.Length - 1], pExt,
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    return lTarContainerFile;
                }
            }

            return null;
        }

        public LogMessages.LogMessages GetLogMessages()
        {
            return GetLogMessages(pLogMessageRangeList: null);
        }

        /// <summary>
        /// Each .log entry is parsed into a LogMessage and named after its header before any
        /// filtering. The range list only filters messages that have ProtocolData; the others are
        /// kept. A pMaxNumber of 0 means no limit, and only messages that passed the filter count
        /// toward it.
        /// </summary>
        public LogMessages.LogMessages GetLogMessages(
            LogMessageRangeList pLogMessageRangeList, int pMaxNumber = 0)
        {
            var lResult = new LogMessages.LogMessages();
            var lLogMessageFilesExtensions = GetFilesByFileExtension("log");
            if (lLogMessageFilesExtensions != null)
            {
                foreach (var lTarContainerFile in lLogMessageFilesExtensions)
                {
                    if (lTarContainerFile != null)
                    {
                        if (lTarContainerFile.Header == null ||
                            string.IsNullOrEmpty(lTarContainerFile.Header.Name) ||
                            lTarContainerFile.Content == null)
                        {
                            continue;
                        }

                        var lLogMessage = new LogMessage(lTarContainerFile.Content);
                        if (lTarContainerFile.Header != null)
                        {
                            lLogMessage.UniqueName = lTarContainerFile.Header.Name;
                        }

                        if (lLogMessage.ProtocolData != null && pLogMessageRangeList != null &&
                            !pLogMessageRangeList.ContainsRange(
                                lLogMessage.ProtocolData.SerialNumber,
                                lLogMessage.ProtocolData.SignatureCounter))
                        {
                            continue;
                        }

                        if (pMaxNumber != 0 && lResult.Count >= pMaxNumber)
                        {
                            return lResult;
                        }

                        lResult.Add(lLogMessage);
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Returns null when no entry is named exactly info.csv. Otherwise the raw text, with NULs
        /// as spaces, is always stored. The fields are filled only when a plain comma split gives
        /// exactly six parts, using parts 1, 3 and 5. A quoted value that holds a comma changes the
        /// count and leaves the fields unset.
        /// </summary>
        public InitializeParameter GetInfoFile()
        {
            var lResult = new InitializeParameter();
            var lInfoFile = GetFileByName("info.csv");
            if (lInfoFile == null || lInfoFile.Content == null)
            {
                return null;
            }

            var lContentAsString = lInfoFile.Content.ReadAsString(0);
            lResult.AsString = lContentAsString;
            if (!string.IsNullOrEmpty(lContentAsString))
            {
                var lSplittedInfo = lContentAsString.Split(',');
                if (lSplittedInfo.Length == 6)
                {
                    lResult.Description = NormalizeInfoCSV(pS: lSplittedInfo[1]); 
                    lResult.Manufacturer = NormalizeInfoCSV(pS: lSplittedInfo[3]);
                    var lVersionRaw = NormalizeInfoCSV(pS: lSplittedInfo[5]);
                    lResult.Version = new SoftwareVersionNumber(lVersionRaw);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Strips every backslash and double quote, so a value wrapped in quotes loses them. Null
        /// or empty input gives an empty string.
        /// </summary>
        private string NormalizeInfoCSV(string pS)
        {
            if (string.IsNullOrEmpty(pS))
            {
                return "";
            }

            return pS.Replace("\\", "").Replace("\"", "");
        }

        /// <summary>
        /// Exact, case-sensitive match on the full header name, so an entry stored under a folder
        /// path does not match a bare file name.
        /// </summary>
        private TarContainerFile GetFileByName(
            string pFileName)
        {
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile != null)
                {
                    if (lTarContainerFile.Header == null)
                    {
                        continue;
                    }

                    if (lTarContainerFile.Header.Name == pFileName)
                    {
                        return lTarContainerFile;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Each .pem entry is decoded as ASCII and split on the BEGIN marker. Part 0 is the text
        /// before the first marker and is skipped. Each later part gets the marker back so
        /// GetBytesFromPem can find it, which lets one file hold several certificates.
        /// </summary>
        public CertificateList GetCertificates()
        {
            var lResult = new CertificateList();
            var lFileList = GetFileByFilesExtension("pem");
            if (lFileList == null)
            {
                return null;
            }

            foreach (var lTarContainerFile in lFileList)
            {
                var lDataOfCertificate = new System.Text.ASCIIEncoding();
                if (lTarContainerFile != null)
                {
                    if (lTarContainerFile.Content == null)
                        continue;

                    var lX509Certificates = lDataOfCertificate.GetString(lTarContainerFile.Content.ToArray())
                        .Split(new[] { "-----BEGIN CERTIFICATE-----" }, StringSplitOptions.None);
                    for (var i = 1; i < lX509Certificates.Length; i++)
                    {
                        var lTemp = new System.Security.Cryptography.X509Certificates.X509Certificate2(
                            rawData: GetBytesFromPem(pPemString: "-----BEGIN CERTIFICATE-----" + lX509Certificates[i],
                                pSection: "CERTIFICATE"));
                        lResult.Add(lTemp);
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Decodes the Base64 text between the first header and the next footer after it;
        /// Convert.FromBase64String ignores the line breaks inside. A missing header or footer
        /// gives null.
        /// </summary>
        static byte[] GetBytesFromPem(
            string pPemString, string pSection)
        {
            if (string.IsNullOrEmpty(pPemString) || string.IsNullOrEmpty(pSection))
            {
                return null;
            }

            var header = string.Format(format: "-----BEGIN {0}-----", arg0: pSection);
            var footer = string.Format(format: "-----END {0}-----", arg0: pSection);

            var start = pPemString.IndexOf(value: header, comparisonType: StringComparison.Ordinal);
            if (start < 0)
            {
                return null;
            }

            start += header.Length;
            var end = pPemString.IndexOf(value: footer, startIndex: start,
                comparisonType: StringComparison.Ordinal) - start;

            if (end < 0)
            {
                return null;
            }

            return System.Convert.FromBase64String(s: pPemString.Substring(startIndex: start, length: end));
        }

        /// <summary>
        /// Gives the same result as GetFilesByFileExtension, but without the empty-extension guard;
        /// a null pExt matches nothing.
        /// </summary>
        public TarContainerFileList GetFileByFilesExtension(
            string pExt)
        {
            var lResult = new TarContainerFileList();
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile == null || lTarContainerFile.Header == null ||
                    string.IsNullOrEmpty(lTarContainerFile.Header.Name))
                {
                    continue;
                }

                var lSplittedFileExt = lTarContainerFile.Header.Name.Split('.');
                if (string.Equals(lSplittedFileExt[lSplittedFileExt.Length - 1], pExt,
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    lResult.Add(lTarContainerFile);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Appends the other list's non-null entries, and a null list is ignored.
        /// </summary>
        public void Add(TarContainerFileList pList)
        {
            if (pList != null)
            {
                foreach (var lTarContainerFile in pList)
                {
                    if (lTarContainerFile != null)
                    {
                        Add(lTarContainerFile);
                    }
                }
            }
        }

        /// <summary>
        /// Each result lines up with an entry in list order, and an entry that Write rejects adds
        /// null. The trailing backslash matters because Write appends the entry name directly to
        /// this folder.
        /// </summary>
        public List<FileInfo> WriteSingleFiles(
            string pExportDir)
        {
            var lResult = new List<FileInfo>();
            //
            // Note: DO NOT CHANGE HERE - this dir is needed and the trailing slash is required here !
            //
            var lExtractTarDir = pExportDir + "\\TarContent\\";
            foreach (var lTarContainerFile in this)
            {
                var lFileInfo = lTarContainerFile.Write(pExportDir: lExtractTarDir);
                lResult.Add(lFileInfo);
            }

            return lResult;
        }

        /// <summary>
        /// Starts at default(DateTime), which is what an empty list, or one with no headers,
        /// returns.
        /// </summary>
        public DateTime GetMaxDate()
        {
            var lResult = new DateTime();
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile != null)
                {
                    if (lTarContainerFile.Header == null)
                    {
                        continue;
                    }

                    if (lResult < lTarContainerFile.Header.ModTime)
                    {
                        lResult = lTarContainerFile.Header.ModTime;
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Starts at 0, so an empty list, one without metadata, or one with only negative counters
        /// all give 0.
        /// </summary>
        public long GetMaxSignatureCounter()
        {
            long lResult = 0;
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile != null)
                {
                    if (lTarContainerFile.Metadata == null)
                    {
                        continue;
                    }

                    if (lResult < lTarContainerFile.Metadata.SigCounter)
                    {
                        lResult = lTarContainerFile.Metadata.SigCounter;
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Runs the same scan as GetMaxSignatureCounter, over the transaction IDs.
        /// </summary>
        public long GetMaxTransactionID()
        {
            long lResult = 0;
            foreach (var lTarContainerFile in this)
            {
                if (lTarContainerFile != null)
                {
                    if (lTarContainerFile.Metadata == null)
                    {
                        continue;
                    }

                    if (lResult < lTarContainerFile.Metadata.TransactionID)
                    {
                        lResult = lTarContainerFile.Metadata.TransactionID;
                    }
                }
            }

            return lResult;
        }
    }
}
