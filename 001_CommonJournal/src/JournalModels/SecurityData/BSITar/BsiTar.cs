/*
 * Holds a TSE TAR export as security data and answers queries on its log messages. SetFiles adds a
 * file and clears the cached log messages, certificates and index, so they are rebuilt from the
 * new file set. Interpret fills LogMessages by reading each TAR and keeping the messages that pass
 * the signature counter and date filters. The lookup methods read through GetAllLogMessages, which
 * calls InterpretAll when nothing has been read yet. CreateIndex and the Certificates getter read
 * the TARs again on their own, independent of LogMessages, while extraction uses only the first
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.Converter;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Interpreter.FileIndex;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.SecurityData.BSITar.Analysis;
using Common_Journal.JournalModels.SecurityData.BSITar.Converter;
using Common_Journal.JournalModels.SecurityData.BSITar.Helper;
using Common_Journal.JournalModels.SecurityData.BSITar.Validator;
using CytaNex.Certificate;
using CytaNex.Helper.TarContainer;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using TarInterpreter = CytaNex.Helper.TarContainer.TarContainerInterpreter;

namespace Common_Journal.JournalModels.SecurityData.BSITar
{
    /// <summary>
    /// A TSE export in the BSI TAR format (log messages, certificates, info.csv) held as security
    /// data. The registers' journals carried in its transactions can be extracted to files.
    /// </summary>
    public class BsiTar : ASecurityDataModel
    {
        /// <summary>
        /// The base gets the model type, an empty version, the validator, the TAR analysis and one
        /// converter to the security standard journal; the fourth argument is left null.
        /// </summary>
        public BsiTar() : base(FiscalDataModel.BSITar, "", new BsiTarValidator(), null, new TarAnalysis(),
            new JournalConverterList { new BsiTarToSecurityStandardJournal() })
        {
        }

        /// <summary>
        /// Null until Interpret runs and again after SetFiles; GetAllLogMessages fills it on
        /// demand.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public LogMessages LogMessages { get; set; }

        /// <summary>
        /// Null means not read yet; SetFiles resets it to null.
        /// </summary>
        private CertificateList mCertificates;

        /// <summary>
        /// The certificates of the export, read from the TAR on first use.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public CertificateList Certificates
        {
            get
            {
                // With no files the getter returns null rather than an empty list; a list read
                // once stays cached even when it is empty.
                if (mCertificates == null && FileInfo.Count > 0)
                {
                    mCertificates = new CertificateList();
                    foreach (var file in FileInfo)
                    {
                        // A file that cannot be read as a TAR yields null and adds nothing.
                        var certificates = TarInterpreter.Interpret(file)?.GetCertificates();
                        if (certificates != null)
                        {
                            mCertificates.AddRange(certificates);
                        }
                    }
                }
                return mCertificates;
            }
            // Setting null makes the next get read the TARs again.
            set { mCertificates = value; }
        }

        /// <summary>
        /// The TAR as read, for a model that holds the export without parsing its log messages;
        /// null once the log messages are read.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public TarContainerFileList PlainTarContainer { get; set; }

        /// <summary>
        /// The first file added; base path and extraction use it alone, later files are not looked
        /// at there.
        /// </summary>
        private FileInfo TarFile
        {
            get { return FileInfo.FirstOrDefault(); }
        }

        public CertificateList GetCertificates()
        {
            return Certificates;
        }

        /// <summary>
        /// With filtering, only files named like a TAR export are taken.
        /// </summary>
        public override void SetFiles(FileInfo pFile, bool pFilterFiles = true)
        {
            // A null file or, with filtering on, a file not recognised as a TAR export leaves the
            // model unchanged.
            if (pFile == null || (pFilterFiles && !JournalFileDeterminationHelper.IsBsiTarFile(pFile)))
            {
                return;
            }
            // Files accumulate; the base path follows the directory of the file added last.
            FileInfo.Add(pFile);
            BasePath = pFile.Directory;
            // Cleared so that the next read, certificate lookup or index covers the new file as
            // well.
            LogMessages = null;
            mCertificates = null;
            JournalIndex = null;
        }

        /// <summary>
        /// Reads the TAR; the signature counter filter (IDFilter) and the date filter limit the
        /// log messages kept.
        /// </summary>
        public override void Interpret(InterpretationParameter pPara)
        {
            // A new list each call, so a later call with narrower filters drops messages an
            // earlier call kept.
            var messages = new LogMessages();
            foreach (var file in FileInfo)
            {
                TarContainerFileList content = TarInterpreter.Interpret(file);
                if (content == null)
                {
                    continue;
                }
                foreach (var message in content.GetLogMessages())
                {
                    // Messages without protocol data are dropped, since both filters and all
                    // lookups read the counter and log time from it.
                    if (message == null || message.ProtocolData == null || IsFiltered(message, pPara))
                    {
                        continue;
                    }
                    messages.Add(message);
                }
            }
            LogMessages = messages;
        }

        /// <summary>
        /// Both filters must pass. An IDFilter with From and To both 0 counts as no filter; with
        /// From 10 and To 20, counters 10 and 20 are kept while 9 and 21 are dropped.
        /// </summary>
        private static bool IsFiltered(LogMessage pMessage, InterpretationParameter pPara)
        {
            if (pPara == null)
            {
                return false;
            }
            var counter = pMessage.ProtocolData.SignatureCounter;
            if (pPara.IDFilter != null && (pPara.IDFilter.From != 0 || pPara.IDFilter.To != 0) &&
                (counter < pPara.IDFilter.From || counter > pPara.IDFilter.To))
            {
                return true;
            }
            return pPara.DateFilter != null && !pPara.DateFilter.Contains(pMessage.ProtocolData.LogTime);
        }

        /// <summary>
        /// One entry per log message (signature counter, transaction number, log time), each
        /// carrying the TSE as producer: the manufacturer and version of info.csv, the serial as
        /// hexadecimal string.
        /// </summary>
        protected override JournalIndex CreateIndex()
        {
            // The TARs are read again instead of using LogMessages, so the index lists every
            // message whatever filters the last interpretation used.
            var index = new JournalIndex(this);
            foreach (var file in FileInfo)
            {
                TarContainerFileList content = TarInterpreter.Interpret(file);
                if (content == null)
                {
                    continue;
                }
                var info = content.GetTSEInfo();
                // Counts every message of the file, including those skipped below, and is raised
                // before the skip: the third message gets Index 3 even when the second had no
                // protocol data.
                var position = 0;
                foreach (var message in content.GetLogMessages())
                {
                    position++;
                    if (message == null || message.ProtocolData == null)
                    {
                        continue;
                    }
                    // Messages that carry no transaction get TransactionID 0.
                    var transaction = message.ApplicationData == null ? null : message.ApplicationData.CertifiedData as CertifiedDataTransaction;
                    // Without info.csv the producer gets empty manufacturer and version strings
                    // and no description.
                    var producer = new TSEInfo(info == null ? "" : info.Manufacturer,
                        info == null || info.Version == null ? "" : info.Version.ToString())
                    {
                        Serial = message.ProtocolData.SerialNumber == null ? null : message.ProtocolData.SerialNumber.ToHexadecimalString(),
                        Description = info == null ? null : info.Description
                    };
                    index.Add(new IndexEntry
                    {
                        FileInfo = file,
                        Index = position,
                        Date = message.ProtocolData.LogTime,
                        SignatureCounter = message.ProtocolData.SignatureCounter,
                        TransactionID = transaction == null ? 0 : transaction.TransactionID,
                        TSEInfo = producer
                    });
                }
            }
            return index;
        }

        /// <summary>
        /// Falls back to BasePath when no file has been added.
        /// </summary>
        public override DirectoryInfo GetBasePath()
        {
            var tar = TarFile;
            return tar == null ? BasePath : tar.Directory;
        }

        public override bool TimeRangeInterpreted(TimeRange pTimeRange)
        {
            // False when no range is given or nothing has been interpreted yet.
            if (pTimeRange == null || LogMessages == null || LogMessages.Count == 0)
            {
                return false;
            }
            // True only when every message with protocol data lies in the range; messages without
            // it do not count against.
            return LogMessages.All(m => m.ProtocolData == null || pTimeRange.Contains(m.ProtocolData.LogTime));
        }

        /// <summary>
        /// Lazy: the first lookup interprets the whole export when nothing was read; filtered
        /// results from an earlier Interpret are used as they stand.
        /// </summary>
        private LogMessages GetAllLogMessages()
        {
            if (LogMessages == null)
            {
                InterpretAll();
            }
            return LogMessages;
        }

        protected override General.TransactionRange.TransactionRange GetTotalTransactionIDRange()
        {
            return GetTransactionIDRange();
        }

        internal General.TransactionRange.TransactionRange GetTransactionIDRange()
        {
            // Only transaction messages count; IDs 5, 3 and 9 give the range 3 to 9, and no
            // transactions at all give null.
            var ids = GetAllLogMessages()
                .Select(m => m.ApplicationData == null ? null : m.ApplicationData.CertifiedData as CertifiedDataTransaction)
                .Where(t => t != null).Select(t => t.TransactionID).ToList();
            return ids.Count == 0 ? null : new General.TransactionRange.TransactionRange(ids.Min(), ids.Max());
        }

        public override LogMessage GetLogMessageBySignatureCounter(long pSignatureCounter)
        {
            return GetAllLogMessages().GetBySignatureCounter(pSignatureCounter);
        }

        public override LogMessages GetLogMessagesByClientID(string pClientID)
        {
            // The comparison is ordinal and exact; a null client ID matches transactions whose
            // ClientID is null.
            var ret = new LogMessages();
            foreach (var message in GetAllLogMessages())
            {
                var transaction = message.ApplicationData == null ? null : message.ApplicationData.CertifiedData as CertifiedDataTransaction;
                if (transaction != null && transaction.ClientID == pClientID)
                {
                    ret.Add(message);
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes the registers' journals carried in the TAR's transactions below
        /// &lt;base&gt;\ExtractedJournals (the extractor empties that folder first; without a base the
        /// temp folder is used), loads them and keeps them as available journals.
        /// </summary>
        public override CashregisterJournalList ExtractCashregisterJournal(string pExtractionBasePath = "")
        {
            var ret = new CashregisterJournalList();
            var tar = TarFile;
            if (tar == null)
            {
                return ret;
            }
            // An empty or null base path puts the extraction below the temp folder.
            var basePath = string.IsNullOrEmpty(pExtractionBasePath) ? Path.GetTempPath() : pExtractionBasePath;
            var extractor = new TarFileCashregisterJournalExtractor();
            extractor.StatusChanged += (s, e) => OnStatusChanged(this, e, false);
            FileInfoList files = extractor.Extract(tar, new DirectoryInfo(Path.Combine(basePath, "ExtractedJournals")));
            // Nothing extracted returns the empty list without calling
            // AddCashregisterJournalReference.
            if (files == null || files.Count == 0)
            {
                return ret;
            }
            var loaded = new GeneralJournalLoader().LoadFromFiles(files);
            if (loaded != null)
            {
                // Only register journal models are kept; other models the loader finds in the
                // extracted files are dropped.
                foreach (var model in loaded.OfType<ACashregisterJournalModel>())
                {
                    ret.Add(model);
                }
            }
            AddCashregisterJournalReference(ret);
            return ret;
        }
    }
}
